using Telbetor.ComponentModel;

using Telbetor.Devices.Measurements;
using Telbetor.Devices.Measurments.Enums;
using Telbetor.Devices.Products.Communication;
using Telbetor.Devices.Products.Communication.Eeprom.Families;
using Telbetor.Devices.Products.Communication.Eeprom.Families.MIC30;
using Telbetor.Devices.Products.Communication.Eeprom.Families.MRU;
using Telbetor.Devices.Products.Communication.Eeprom.Families.MRU.Enums;
using Telbetor.Devices.Products.Major.Properties;

namespace Telbetor.Devices.Products.Major.MRU.MRU30;

///<summary>
///Прибор MRU30.
///</summary>
[ComponentDataStoragePlace("MRU30")]
public class MRU30 : EepromProductPattern<MRU30SerialController,
		MRUSerialPortCommunication<MRUFrameBuilder>, MRUFrameBuilder>,
	IResetDiagnosticTimers,
	IMeasureCharge,
	IMeasureLowBatt,
	IMeasureNoScaled,
	IMeasureScaled,
	ISetGenerator,
	ISetRelay, IUnSetAllRelay, IUncertaintyOfMeasurement, IMemoryReader, ICalibrationTime
{
	/// <summary>
	/// Системный идентификатор.
	/// </summary>
	public override int DeviceSystemId => 49;

	/// <summary>
	/// Возвращает читаемое имя прибора или его производную.
	/// </summary>
	public override string Name => Resources.MRU30;

	/// <summary>
	/// Входим в режим калибровки.
	/// </summary>
	public override void EnterCalibration() 
	{
	}

	/// <summary>
	/// Пользовательский режим.
	/// </summary>
	public override void EnterUserMode() 
	{
	}

	/// <summary>
	/// Проверяет режим калибровки.
	/// Определяет, находится ли плата в режиме калибровки
	/// </summary>
	/// <returns><c>true</c> - плата в режиме калибровки.</returns>
	public override bool CheckCalibrationMode()
	{
		// Calibration mode is taken to be active whenever device discovery succeeds, so this is
		// not a separate mode query.
		return ObtainDeviceDiscoveryParameters().OperationResult;
	}

	/// <summary>
	/// Проверяет режим проверки.
	/// Определяет, находится ли плата в режиме проверки
	/// </summary>
	/// <returns><c>true</c> - плата в режиме проверки.</returns>
	public override bool CheckCheckingMode()
	{
		// This method always returns the same result as CheckCalibrationMode.
		return CheckCalibrationMode();
	}

	/// <summary>
	///Измерение зарядки.
	/// </summary>
	public float MeasureCharge()
	{
		// The call forwards to MeasureCharger on the realizer, and that name differs from this
		// method's name.
		return Realizer.MeasureCharger();
	}

	/// <summary>
	///Измерение пониженого сопротивления батареи.
	/// </summary>
	public float MeasureLowBatt()
	{
		return Realizer.MeasureLowBatt();
	}

	/// <summary>
	///Измерение значения без калибровочных удельных коэффицентов на указанной области измерения.
	/// </summary>
	/// <param name="calibrationRangeDecoder">Область измерения.</param>
	/// <param name="integrationType">Тип интегрирования.</param>
	/// <param name="measuredValue">Полученное значение.</param>
	public void MeasureNoScaled(CalibrationRangeDecoder calibrationRangeDecoder, IntegrationTypeEnum integrationType,
		out float measuredValue)
	{
		// The result goes through a local variable before the out parameter is assigned, so
		// measuredValue is set only if the realizer call returns normally.
		Realizer.MeasureNoScaled(calibrationRangeDecoder, integrationType, out var value);
		measuredValue = value;
	}

	/// <summary>
	///Измерение значения с калибровочными удельными коэффицентами на указанной области измерения.
	/// </summary>
	/// <param name="calibrationRangeDecoder">Область измерения.</param>
	/// <param name="integrationType">Тип интегрирования.</param>
	/// <param name="measuredValue">Полученное значение.</param>
	public void MeasureScaled(CalibrationRangeDecoder calibrationRangeDecoder, IntegrationTypeEnum integrationType,
		out float measuredValue)
	{
		// As with the unscaled read, the out value is assigned only after the realizer returns
		// without throwing.
		Realizer.MeasureScaled(calibrationRangeDecoder, integrationType, out var value);
		measuredValue = value;
	}

	/// <summary>
	///Задать параметры выходных ценей.
	/// </summary>
	/// <param name="frequency">Частота.</param>
	/// <param name="voltage">Напряжение.</param>
	public void SetGenerator(FrequencyEnum frequency, VoltageEnum voltage)
	{
		Realizer.SetGenerator(frequency, voltage);
	}

	/// <summary>
	///Задать состояния реле.
	/// </summary>
	/// <param name="calibrationRelayDecoder">Калибровочное реле.</param>
	/// <param name="state">Состояние реле.</param>
	public void SetRelay(CalibrationRelayDecoder calibrationRelayDecoder, bool state)
	{
		// The call forwards to SetRealy on the realizer, and that name is spelled differently from
		// this method.
		Realizer.SetRealy(calibrationRelayDecoder, state);
	}

	/// <summary>
	///Сброс диагностических таймеров.
	/// </summary>
	public void ResetDiagnosticTimers()
	{
		Realizer.ResetDiagnosticTimers();
	}

	/// <summary>
	///Разорвать все реле.
	/// </summary>
	public void UnSetAllRelay()
	{
		// This call opens every relay in one command, whereas SetRelay changes a single relay.
		Realizer.UnSetAllRelay();
	}

	/// <summary>
	/// Адрес начала сохранения измерений в памяти EEPROM
	/// </summary>
	public ushort GetCalibrationTimeStartAddress()
	{
		// The calibration time record starts at 0x1EA, which is past the last coefficient cell
		// (COEFF_AutoZero_RCONT at 300 = 0x12C).
		return 0x1EA;
	}

	/// <summary>
	/// Показатели неопределенности
	/// </summary>
	/// <param name="measurementValue">Измеренное значение</param>
	/// <param name="measurementFunction">Функция измерения</param>
	/// <returns>Возвращает неопределенность измерения</returns>
	UncertaintyOfMeasurementResult IUncertaintyOfMeasurement.Uncertainty(double measurementValue, MeasurementFunction measurementFunction)
	{
		// This is implemented explicitly, so the method can only be called through
		// IUncertaintyOfMeasurement.
		return UncertaintyOfMeasurement.UncertaintyMRU30(measurementValue, measurementFunction);
	}

	/// <summary>
	/// Читает данные из банка памяти и ячейки памяти
	/// </summary>
	/// <param name="bank">Номер банка в памяти устройства</param>
	/// <param name="cell">Номер ячейки в памяти устройства</param>
	/// <returns>Возвращает данные из банка памяти и ячейки памяти</returns>
	public MeasureMemoryResultContainer ReadMeasureMemoryPage(byte bank, byte cell)
	{
		// The bank and cell numbers are each a single byte, so they range from 0 to 255.
		return Realizer.ReadMeasureMemoryPage(bank, cell);
	}

	/// <summary>
	/// Получает последнюю занятую ячейку банка памяти
	/// </summary>
	/// <param name="bank">Номер банка в памяти устройства</param>
	/// <returns>Возвращает последнюю занятую ячейку банка памяти</returns>
	public byte GetLastBusyCellForBank(byte bank)
	{
		// The value returned here can be fed back as the cell argument of ReadMeasureMemoryPage
		// for the same bank.
		return Realizer.GetLastBusyCellForBank(bank);
	}
}
