/*
 * Drives a calibrator over a serial link for the test framework. It sets up the port, tests and
 * auto-detects the connection, discovers identity data, and drives output. Tests and discovery
 * share one start-up sequence: SetDevice, a 3 s wait, Reset, another 3 s wait, then an
 * identification query. Each output setter sends its value through Fluke5502ASerialCommunication
 * and then calls SetCalibratorStandby(false), which sends operate until the unit reports it.
 * Frequencies given as enum values become 50, 60 or 400 Hz. DC is requested as frequency 0.
 */
using Telbetor.ComponentModel;
using Telbetor.Devices.Measurements;
using Telbetor.Devices.Measurments.Enums;
using Telbetor.Devices.Specialized.Properties;
using Telbetor.IO.SerialCommunication;
using Telbetor.IO.SerialCommunication.Advanced;
using Telbetor.SF;
using System;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using System.Threading;


namespace Telbetor.Devices.Specialized.Calibrator.Fluke5502A;

[ComponentDescription("CID_Fluke5502ASerialController")]
[ComponentDataStoragePlace("Fluke5502A")]
[DeviceControllerOpenAccessTime(DeviceControllerOpenAccessTime.Immediately)]
public class Fluke5502ASerialController : SerialPortDeviceController<Fluke5502ASerialCommunication, Fluke5502AFrameBuilder, SerialPortDeviceControllerSettings>, ISettingsAutodetection, IControllerTestability, IDiscoverableDeviceController, ICalibratorFunctionality, ISecureDevice, IUncertaintyOfMeasurement
{
	private CalibratorConnectors _calibratorConnectors;
	public CalibratorConnectors GetCalibratorConnectors => _calibratorConnectors;

	public Fluke5502ASerialController()
	{
		SchemaImage = Resources.I_FlukeSchemaImage;
	}

	/// <summary>
	/// Returns false only if the current port properties can't be imported. It configures 9600
	/// baud, 8 data bits, no parity, one stop bit, RTS off and DTR on, purges all buffers, and
	/// throws InvalidPortSettingsException if the settings can't be applied.
	/// </summary>
	public override bool ConfigureSerialPortInitialParameters()
	{
		if (!SerialPort.ImportPortProperties())
		{
			return false;
		}
		var dcb = SerialPort.DeviceControlBlock;
		var timeout = SerialPort.Timeouts;
		dcb.BaudRate = Baudrate.Bauds9600;
		dcb.Parity = Parity.NoParity;
		dcb.StopBits = StopBits.ONESTOPBIT;
		dcb.ByteSize = 8;
		dcb.EofCharacter = 200;
		dcb.RtsControl = RtsControl.Disable;
		dcb.DtrControl = DtrControl.Enable;
		timeout.ReadIntervalTimeout = 300;
		// Read timeouts are in milliseconds. Under the usual serial timeout rules a 10-byte read
		// may wait up to 20000 + 30 × 10 = 20300 ms, with at most 300 ms allowed between bytes.
		timeout.ReadTotalTimeoutConstant = 20000;
		timeout.ReadTotalTimeoutMultiplier = 30;
		timeout.WriteTotalTimeoutConstant = 100;
		timeout.WriteTotalTimeoutMultiplier = 30;
		SerialPort.SetDeviceControlBlock(dcb);
		SerialPort.SetTimeouts(timeout, SerialPort.Delays);
		SerialPort.Purge(true, true, true, true);
		if (!SerialPort.SetPortProperties())
		{
			throw new InvalidPortSettingsException();
		}
		return true;
	}

	/// <summary>
	/// Tests a port that is already open. It passes when the identification reply is non-empty, and
	/// any exception turns into a failed result whose message starts with the device name in
	/// brackets.
	/// </summary>
	public ControllerTestResult TestOpenedController()
	{
		var result = new ControllerTestResult();
		try
		{
			SerialCommunication.SetDevice();
			Thread.Sleep(3000);
			SerialCommunication.Reset();
			Thread.Sleep(3000);
			var identityString = SerialCommunication.CheckIdentification();
			if (identityString.Length > 0)
			{
				result.TestMessage = string.Format(CultureInfo.InvariantCulture, "{0} {1}", Telbetor.Devices.Properties.Resources.M_ConnectionSetWith, identityString);
			}
			result.TestResult = result.TestMessage.Length > 0;
		}
		catch (Exception ex)
		{
			result.TestResult = false;
			result.TestMessage = "[" + ((Device)Device).Name + "]" + ex.Message;
		}
		// Records, under this device's name, whether its port is taken, so that AutoDetectSettings
		// can rank ports.
		SerialPort.SetBusyPortName(((Device)Device).Name, SerialPort.PortName, result.TestResult);
		return result;
	}

	/// <summary>
	/// Opens the port named in the settings and runs the start-up sequence. The test passes only if
	/// the identification reply contains "FLUKE" in any letter case. The port is closed afterwards
	/// whether the test passed or failed.
	/// </summary>
	public ControllerTestResult TestClosedController()
	{
		var result = new ControllerTestResult();
		try
		{
			SerialPort.PortName = ControllerSettings.PortName;
			result.TestResult = InitializeSerialPort();
			if (result.TestResult)
			{
				SerialCommunication.SetDevice();
				Thread.Sleep(3000);
				SerialCommunication.Reset();
				Thread.Sleep(3000);
				var identityString = SerialCommunication.CheckIdentification();
				if (identityString.ToUpper(CultureInfo.CurrentCulture).Contains("FLUKE"))
				{
					result.TestMessage = string.Format(CultureInfo.InvariantCulture, "{0} {1}", Telbetor.Devices.Properties.Resources.M_ConnectionSetWith, identityString);
				}
				else
				{
					result.TestResult = false;
				}
			}
		}
		catch (Exception ex)
		{
			result.TestMessage = "[" + ((Device)Device).Name + "]" + ex.Message;
			result.TestResult = false;
		}
		if (SerialPort.IsOpen)
		{
			SerialPort.Close();
		}
		SerialPort.SetBusyPortName(((Device)Device).Name, SerialPort.PortName, result.TestResult);
		return result;
	}

	/// <summary>
	/// Tries each port until TestClosedController passes. The configured port goes first, then
	/// ports no device has marked busy, and last ports held by other devices. Cancellation or a
	/// failed close returns false.
	/// </summary>
	public bool AutoDetectSettings(BackgroundWorker worker)
	{
		bool result = true;
		if (SerialPort.IsOpen)
		{
			result = SerialPort.Close();
		}
		int count = 1;
		int maxValue = SerialPortHelpers.GetPortNames().Count();
		if (result)
		{
			var currentPortName = ControllerSettings.PortName;
			var occupiedPortName = SerialPort.GetBusyPortsName(((Device)Device).Name);
			var portNames = SerialPort.GetBusyPortsNames().Where(port => port != currentPortName && port != occupiedPortName).ToList();
			result = false;
			foreach (string name in SerialPortHelpers.GetPortNames().OrderBy(x => x == currentPortName ? 0 : portNames.Contains(x) ? 2 : 1))
			{
				if (!worker.CancellationPending)
				{
					// Progress uses integer division. With three ports the reports are 1*100/3 =
					// 33, then 66, then 100.
					worker.ReportProgress(count * 100 / maxValue, name + ", [" + count + "/" + maxValue + "]");
					++count;
					try
					{
						ControllerSettings.PortName = name;
						result = TestClosedController().TestResult;
						if (result)
						{
							break;
						}
					}
					catch (Exception)
					{
						result = false;
					}
				}
				else
				{
					result = false;
					break;
				}
			}
			// On success TestClosedController has left the winning name in SerialPort.PortName, so
			// that becomes the setting. Otherwise the original port name is restored.
			ControllerSettings.PortName = result ? SerialPort.PortName : currentPortName;
		}
		return result;
	}

	public ControllerTestResult TestClosedControllerInBackground()
	{
		var result = new ControllerTestResult();
		// The lambda writes the result into the captured local, so it is valid only after Run
		// returns.
		BackgroundProcedureController.Run(() => { result = TestClosedController(); return null; }, Resources.M_TestingDeviceControllerSettings);
		return result;
	}

	public ControllerTestResult TestOpenedControllerInBackground()
	{
		var result = new ControllerTestResult();
		BackgroundProcedureController.Run(()=>{ result = TestOpenedController(); return null;},Resources.M_TestingDeviceControllerSettings);
		return result;
	}

	/// <summary>
	/// Splits the identification reply at fixed positions: characters 0–10 give the name, 12–18 the
	/// serial number, and 20 onward the software version. A reply too short for these Remove calls
	/// throws, and the catch reports it as a failed discovery.
	/// </summary>
	public DeviceDiscoveryResult ObtainDeviceDiscoveryParameters()
	{
		DeviceDiscoveryResult result = new DeviceDiscoveryResult();
		try
		{
			result.OperationResult = true;
			SerialCommunication.SetDevice();
			Thread.Sleep(3000);
			SerialCommunication.Reset();
			Thread.Sleep(3000);
			var identityString = SerialCommunication.CheckIdentification();
			result.DeviceName = identityString.Remove(11);
			result.SerialNumber = identityString.Remove(0, 12).Remove(7);
			result.SoftwareVersion = identityString.Remove(0, 20);

		}
		catch (Exception ex)
		{
			result.OperationResult = false;
			result.ErrorMessage = "[" + ((Device)Device).Name + "]" + ex.Message;
		}
		return result;
	}

	public DeviceDiscoveryResult ObtainDeviceDiscoveryParametersInBackground()
	{
		DeviceDiscoveryResult result = new DeviceDiscoveryResult();
		// This lambda runs SetDevice and Reset with their waits, and
		// ObtainDeviceDiscoveryParameters then runs them again, so a background discovery takes at
		// least 12 s of sleeps.
		BackgroundProcedureController.Run(() => 
		{
			SerialCommunication.SetDevice();
			Thread.Sleep(3000);
			SerialCommunication.Reset();
			Thread.Sleep(3000);
			result = ObtainDeviceDiscoveryParameters();
			return null;
		}, Resources.M_GettingDeviceAdditionalInformations);
		return result;
	}

	/// <summary>
	/// Unlike discovery, this call does not run the start-up sequence first and does not catch
	/// exceptions from the query or the cut to 11 characters.
	/// </summary>
	public string ObtainDeviceName()
	{
		return SerialCommunication.CheckIdentification().Remove(11);
	}

	public void SetACCurrent(double current)
	{
		SetACCurrent(current, CalibratorFrequency.HZ50);
	}

	/// <summary>
	/// Any frequency other than 400 or 60 Hz, including unknown enum values, falls back to 50 Hz.
	/// The output is switched on right after the value is sent.
	/// </summary>
	public void SetACCurrent(double current, CalibratorFrequency frequency)
	{
		double frequencyValue;
		switch (frequency)
		{
			case CalibratorFrequency.HZ400:
				frequencyValue = 400;
				break;
			case CalibratorFrequency.HZ50:
				frequencyValue = 50;
				break;
			case CalibratorFrequency.HZ60:
				frequencyValue = 60;
				break;
			default:
				frequencyValue = 50;
				break;
		}
		SerialCommunication.SetCurrent(current, frequencyValue);
		SetCalibratorStandby(false);
	}

	public void SetACCurrent(double current, CalibratorScope scope)
	{
		SetACCurrent(current);
	}

	public void SetDCCurrent(double current)
	{
		// A frequency of 0 makes the frame read "0.00000000 Hz", which is how this controller asks
		// for DC current.
		SerialCommunication.SetCurrent(current, 0);
		SetCalibratorStandby(false);
	}

	public void SetACVoltage(double voltage)
	{
		SetACVoltage(voltage, 50d);
	}

	public void SetACVoltage(double voltage, CalibratorScope scope)
	{
		SetACVoltage(voltage);
	}

	public void SetACVoltage(double voltage, CalibratorFrequency frequency)
	{
		double frequencyValue;
		switch (frequency)
		{
			case CalibratorFrequency.HZ400:
				frequencyValue = 400;
				break;
			case CalibratorFrequency.HZ50:
				frequencyValue = 50;
				break;
			case CalibratorFrequency.HZ60:
				frequencyValue = 60;
				break;
			default:
				frequencyValue = 50;
				break;
		}
		SetACVoltage(voltage, frequencyValue);
	}

	public void SetACVoltage(double voltage, double frequency)
	{
		SerialCommunication.SetVoltage(voltage, frequency);
		// Waits 2 s after sending the value and before requesting operate. The current setters
		// have no such pause.
		Thread.Sleep(2000);
		SetCalibratorStandby(false);
	}
	public void SetACVoltage(double voltage, CalibratorFrequency frequency, CalibratorScope scope)
	{
		SetACVoltage(voltage, frequency);
	}

	public void SetACVoltage(double voltage, double frequency, CalibratorScope scope)
	{
		SetACVoltage(voltage, frequency);
	}

	public void SetDCVoltage(double voltage)
	{
		// Goes through the AC path with 0 Hz, so it gets the same 2 s pause and operate step.
		SetACVoltage(voltage, 0d);
	}

	public void SetDCVoltage(double voltage, CalibratorScope scope)
	{
		SetDCVoltage(voltage);
	}

	public void SetAllCalibratorOutputsOff()
	{
		SerialCommunication.SetStandby();
	}

	/// <summary>
	/// true sends standby once. false sends operate, waits 2 s, then checks the status, up to ten
	/// times, which is at least 20 s in all. If the unit still isn't operating after ten tries, the
	/// method returns without error.
	/// </summary>
	public void SetCalibratorStandby(bool state)
	{
		if (state)
		{
			SerialCommunication.SetStandby();
		}
		else
		{
			int operationTryCount = 0;
			do
			{
				SerialCommunication.SetOperate();
				Thread.Sleep(2000);
				++operationTryCount;
			}
			while (!SerialCommunication.GetOperateStatus() && operationTryCount < 10);
		}
	}

	/// <summary>
	/// Both calls send the standby frame, so standby is sent twice.
	/// </summary>
	public void SecureDevice()
	{
		SetAllCalibratorOutputsOff();
		SetCalibratorStandby(true);
	}

	public UncertaintyOfMeasurementResult Uncertainty(double measurmentValue, MeasurementFunction measurementFunction)
		=> UncertaintyOfMeasurement.UncertaintyOfFluke5502A(measurmentValue, measurementFunction);

	/// <summary>
	/// Sends the four harmonic frames and then switches the output to operate.
	/// </summary>
	public void SetHarmonic(int number, double voltage1, double voltage2, double frequency, double phase, Fluke5502AHarmonicWaveTypeEnum waveType1, Fluke5502AHarmonicWaveTypeEnum waveType2, Fluke5502AHarmonicOutputTerminal output)
	{
		SerialCommunication.SetHarmonic(number, voltage1, voltage2, frequency, phase, waveType1, waveType2, output);
		SetCalibratorStandby(false);
	}
}
