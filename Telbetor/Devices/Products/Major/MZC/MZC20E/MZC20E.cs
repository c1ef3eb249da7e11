using Telbetor.ComponentModel;

using Telbetor.Devices.Measurements;
using Telbetor.Devices.Measurments.Enums;
using Telbetor.Devices.Products.Communication.Eeprom.Families;
using Telbetor.Devices.Products.Communication.Eeprom.Families.MIC30;
using Telbetor.Devices.Products.Communication.Eeprom.Families.MZC20E;
using Telbetor.Devices.Products.Communication.Eeprom.Families.MZC20E.Enums;
using Telbetor.Devices.Products.Major.Properties;

namespace Telbetor.Devices.Products.Major.MZC.MZC20E;

///<summary>
///Прибор MZC20E.
///</summary>
[ComponentDataStoragePlace("MZC20E")]
public class MZC20E : EepromProductPattern<MZC20ESerialController,
	MZC20ESerialPortCommunication<MZC20EFrameBuilder>, MZC20EFrameBuilder>,
	IMeasureNoScaled, IMeasureScaled, IResetDiagnosticTimers, ICalibrationTime, IUncertaintyOfMeasurement
{
	/// <summary>
	/// Системный идентификатор.
	/// </summary>
	public override int DeviceSystemId => 50;

	/// <summary>
	/// Возвращает читаемое имя прибора или его производную.
	/// </summary>
	public override string Name => Resources.MZC20E;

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
		// Calibration mode is not queried here. It is inferred from whether device discovery
		// succeeds, so any device that answers discovery counts as being in calibration mode.
		return ObtainDeviceDiscoveryParameters().OperationResult;
	}

	/// <summary>
	/// Проверяет режим проверки.
	/// Определяет, находится ли плата в режиме проверки
	/// </summary>
	/// <returns><c>true</c> - плата в режиме проверки.</returns>
	public override bool CheckCheckingMode()
	{
		// Checking mode uses the same discovery test, so this method always returns the same
		// result as CheckCalibrationMode.
		return CheckCalibrationMode();
	}

	/// <summary>
	///Измерение значения без калибровочных удельных коэффицентов на указанной области измерения.
	/// </summary>
	/// <param name="range">Область измерения.</param>
	public float MeasureNoScaled(RangeEnum range)
	{
		// The range is passed through unchanged, and the returned value does not have the stored
		// coefficients applied.
		return Realizer.MeasureNoScaled(range);
	}

	/// <summary>
	///Измерение значения с калибровочными удельными коэффицентами на указанной области измерения.
	/// </summary>
	/// <param name="range">Область измерения.</param>
	public float MeasureScaled(RangeEnum range)
	{
		return Realizer.MeasureScaled(range);
	}

	/// <summary>
	///Сброс таймера диагностики.
	/// </summary>
	public void ResetDiagnosticTimers()
	{
		Realizer.ResetDiagnosticTimers();
	}

	/// <summary>
	/// Адрес начала сохранения измерений в памяти EEPROM
	/// </summary>
	public ushort GetCalibrationTimeStartAddress()
	{
		// This fixed EEPROM address is where the calibration time record starts. It is specific to
		// this model; MRU30 uses 0x1EA.
		return 0x6A;
	}

	/// <summary>
	/// Показатели неопределенности
	/// </summary>
	/// <param name="measurmentValue">Измеренное значение</param>
	/// <param name="measurementFunction">Функция измерения</param>
	/// <returns>Возвращает неопределенность измерения</returns>
	public UncertaintyOfMeasurementResult Uncertainty(double measurmentValue, MeasurementFunction measurementFunction)
	{
		// The uncertainty figures come from the MZC20E table in UncertaintyOfMeasurement and do
		// not depend on the device state.
		return UncertaintyOfMeasurement.UncertaintyMZC20E(measurmentValue, measurementFunction);
	}
}
