using Telbetor.ComponentModel;

using Telbetor.Devices.Products.Communication.Eeprom.Families.MRU20;
using static Telbetor.Devices.Products.Communication.Eeprom.Families.MRU20.MRU20Parameters;
using Telbetor.Devices.Products.Major.Properties;

namespace Telbetor.Devices.Products.Major.MRU.MRU21;

//###############################################################################################################
/// <summary>
/// Устройство MRU21.
/// </summary>
[ComponentDataStoragePlace("MRU21")]
public class MRU21 : EepromProductPattern<MRU21SerialController,
		MRU20SerialPortCommunication<MRU20FrameBuilder>, MRU20FrameBuilder>,
	IMeasurePreVoltage, ISetMux, IMeasureIntegrator, ISetGenerator, ISetRelays
{
	/// <summary>
	/// Системный идентификатор.
	/// </summary>
	public override int DeviceSystemId => 25;

	/// <summary>
	/// Возвращает читаемое имя прибора или его производную.
	/// </summary>
	public override string Name => Resources.MRU21;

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
		// Calibration mode means only that device discovery succeeded.
		return ObtainDeviceDiscoveryParameters().OperationResult;
	}

	/// <summary>
	/// Проверяет режим проверки.
	/// Определяет, находится ли плата в режиме проверки
	/// </summary>
	/// <returns><c>true</c> - плата в режиме проверки.</returns>
	public override bool CheckCheckingMode()
	{
		// This method always matches CheckCalibrationMode.
		return CheckCalibrationMode();
	}

	/// <summary>
	///Измерение предварительного напряжения.
	/// </summary>
	/// <param name="measureChannel">Измеряемый канал.</param>
	public ushort MeasurePreVoltage(PreVoltageMeasureChannel measureChannel)
	{
		// The result is returned as a raw ushort from the realizer, and no scaling is applied
		// here.
		return this.Realizer.MeasurePreVoltage(measureChannel);
	}

	/// <summary>
	///Задать состояние мультиплексора.
	/// </summary>
	/// <param name="mainChannelMux">Состояние мультиплексора.</param>
	public void SetMux(ResultSetMux mainChannelMux)
	{
		this.Realizer.SetMux(mainChannelMux);
	}

	/// <summary>
	///Измереить сигнал на интеграторе.
	/// </summary>
	/// <param name="integrator">Интегратор.</param>
	public uint MeasureIntegrator(ResultSetMeasureIntegrator integrator)
	{
		// The integrator reading is returned as a raw uint with no coefficient applied.
		return this.Realizer.MeasureIntegrator(integrator);
	}

	/// <summary>
	///Задать параметры выходных ценей.
	/// </summary>
	/// <param name="generator">Генератор.</param>
	public void SetGenerator(Generator generator)
	{
		// Unlike MRU30, this generator takes a single Generator object rather than separate
		// frequency and voltage values.
		this.Realizer.SetGenerator(generator);
	}

	/// <summary>
	///Задать состояния реле.
	/// </summary>
	/// <param name="relay">Реле.</param>
	public void SetRelays(Relay relay)
	{
		// All relays are set together from one Relay value; there is no call here that switches a
		// single relay.
		this.Realizer.SetRelays(relay);
	}
}
