using System;

using Telbetor.Properties;
using Telbetor.Devices.Products.Communication.Eeprom.Families.LKO720.Enums;

using Telbetor.IO.SerialCommunication;
using Telbetor.IO.SerialCommunication.Advanced;
using Telbetor.Devices.Communication.Exceptions;

namespace Telbetor.Devices.Products.Communication.Eeprom.Families.LKO720;

/// <summary>
/// Реализация последовательного контроллера прибора
/// </summary>
/// <typeparam name="TSerialPortCommunication">Тип реализации коммуникационного последовательного объекта</typeparam>
/// <typeparam name="TFrameBuilder">Тип реализации построителя фреймов сообщений для коммуникации</typeparam>
public abstract class LKO720SerialController<TSerialPortCommunication, TFrameBuilder>
	: Devices.Eeprom.EepromDeviceSerialController<TSerialPortCommunication, TFrameBuilder>
	where TSerialPortCommunication : LKO720SerialPortCommunication<TFrameBuilder>, new()
	where TFrameBuilder : LKO720FrameBuilder, new()
{
	/// <summary>
	/// Коэффициент «а» для программного вычисления напряжения батареи
	/// </summary>
	public override String CoeffABattery => String.Empty;

	/// <summary>
	/// Коэффициент «b» для программного вычисления напряжения батареи
	/// </summary>
	public override String CoeffBBattery => String.Empty;

	/// <summary>
	/// Префикс имени порта для автоопределения
	/// </summary>
	protected override String AutodetectPortName => "LKZ";


	/// <summary>
	/// Конфигурация последовательного порта
	/// </summary>
	public override bool ConfigureSerialPortInitialParameters()
	{
		if(!SerialPort.ImportPortProperties())
		{
			return false;
		}

		var deviceControlBlock = SerialPort.DeviceControlBlock;
		var communicationTimeouts = SerialPort.Timeouts;
		var communicationDelays = SerialPort.Delays;

		// The line is 115200 baud, 8 data bits, even parity and 1 stop bit, with no flow control.
		deviceControlBlock.BaudRate = Baudrate.Bauds115200;
		deviceControlBlock.Parity = Parity.Even;
		deviceControlBlock.StopBits = StopBits.OneStopBit;
		deviceControlBlock.ByteSize = 8;
		deviceControlBlock.EofCharacter = 0xC8;
		deviceControlBlock.RtsControl = RtsControl.Toggle;
		deviceControlBlock.DtrControl = DtrControl.Disable;
		deviceControlBlock.OutXCtsFlow = false;
		deviceControlBlock.OutXDsrFlow = false;
		deviceControlBlock.InX = false;
		deviceControlBlock.OutX = false;

		// An interval timeout of 0 means the gap between bytes is not timed. The total read time
		// is 5000 ms plus 500 ms per byte; for example, a 10-byte reply allows 10000 ms.
		communicationTimeouts.ReadIntervalTimeout = 0;
		communicationTimeouts.ReadTotalTimeoutConstant = 5000;
		communicationTimeouts.ReadTotalTimeoutMultiplier = 500;
		communicationTimeouts.WriteTotalTimeoutConstant = 500;
		communicationTimeouts.WriteTotalTimeoutMultiplier = 500;
			
		// The control block and timeouts are staged, both buffers are purged, and only then is
		// everything applied to the port.
		SerialPort.SetDeviceControlBlock(deviceControlBlock);
		SerialPort.SetTimeouts(communicationTimeouts, communicationDelays);
		SerialPort.Purge(true, true, true, true);

		if(!(SerialPort.SetPortProperties()))
		{
			throw new InvalidPortSettingsException();
		}

		return true;
	}

	/// <summary>
	/// Обнаружить устройство
	/// </summary>
	/// <returns>Результат</returns>
	public override DeviceDiscoveryResult ObtainDeviceDiscoveryParameters()
	{
		var retVal = new DeviceDiscoveryResult();
		try
		{
			// The device name and the software version are cut from fixed positions in the reply.
			// The reply must hold at least 13 characters: name in 0..6, version in 9..12. A
			// shorter reply throws, which is caught here.
			var deviceName = SerialCommunication.ObtainDeviceName();
			retVal.DeviceName = deviceName.Substring(0,7);
			retVal.SerialNumber = ObtainSerialNumber();
			retVal.SoftwareVersion = deviceName.Substring(9,4);
			retVal.OperationResult = true;
		}
		catch(Exception ex)
		{
			retVal.OperationResult = false;
			retVal.ErrorMessage = ex.Message;
		}

		return retVal;
	}

	/// <summary>
	/// Установить ЦАП подстройки тактового сигнала
	/// </summary>
	public void SetClockTuningValue(UInt16 dacValue)
	{
		SerialCommunication.SetClockTuningValue(dacValue);
	}

	/// <summary>
	/// Получить частоту тактового сигнала
	/// </summary>
	public UInt32 GetClockFrequency()
	{
		return SerialCommunication.GetClockFrequency();
	}

	/// <summary>
	/// Получить напряжение батареи
	/// </summary>
	public Single GetBatteryVoltage()
	{
		return SerialCommunication.GetBatteryVoltage();
	}

	/// <summary>
	/// Тестирование тракта измерений
	/// </summary>
	public void AmplifierTest(AmplifierStageEnum amplifierStage, ChannelEnum channel, MuxEnum mux)
	{
		SerialCommunication.AmplifierTest(amplifierStage, channel, mux);
	}

	/// <summary>
	/// Аудио - визуальный тест
	/// </summary>
	/// <param name="periphery"></param>
	public void AudiovisualSystemTest(PeripheryEnum periphery)
	{
		SerialCommunication.AudiovisualSystemTest(periphery);
	}

	/// <summary>
	/// Статистика измерений
	/// </summary>
	/// <param name="maxValue"></param>
	/// <param name="minValue"></param>
	/// <param name="average"></param>
	/// <param name="rms"></param>
	/// <param name="frquency"></param>
	public void GetStatisticAmplifierTest(out Int32 maxValue, 
		out Int32 minValue, out Int32 average, out Int32 rms, out Int32 frquency)
	{
		// Out parameters must be assigned before the call. If the device call throws, these
		// sentinel values never reach the caller.
		maxValue = Int32.MaxValue;
		minValue = Int32.MaxValue;
		average = Int32.MaxValue;
		rms = Int32.MaxValue;
		frquency = Int32.MaxValue;

		SerialCommunication.GetStatisticAmplifierTest(out maxValue, out minValue, out average, out rms, out frquency);
	}

	public void GetRssiTest(out Byte rssiTx, out Byte rssiRx)
	{
		// 0xFF is only a placeholder required by the out parameters. It is replaced whenever the
		// device answers.
		rssiTx = 0xFF;
		rssiRx = 0xFF;

		SerialCommunication.GetRssi(out rssiTx, out rssiRx);
	}

}
