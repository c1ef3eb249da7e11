namespace Telbetor.Devices.Specialized.InfraredCalibrator.Fluke418X
{
	using Communication.Exceptions;
	using ComponentModel;
	using Enums;
	using IO.SerialCommunication;
	using Telbetor.IO.SerialCommunication.Advanced;
	using Telbetor.SF;
	using Telbetor.Devices.Measurements;
	using System;
	using System.ComponentModel;
	using System.Linq;
	using System.Globalization;
	using E = Telbetor.Devices.Properties.Resources;
	using Telbetor.Devices.Measurments.Enums;

	/// <summary>
	/// Realizes communication between controller and Device Fluke4180 via serial communication
	/// </summary>
	[ComponentDataStoragePlace("Fluke4180")]
	[ComponentDescription("CID_Fluke4180SerialController")]
	[DeviceControllerOpenAccessTime(DeviceControllerOpenAccessTime.ConnectionOutsideProcedure)]
	public class Fluke4180SerialController : SerialPortDeviceController<Fluke418XSerialCommunication, Fluke418XFrameBuilder, SerialPortDeviceControllerSettings>, 
		IInfraredCalibratorFunctionality, IControllerTestability, ISettingsAutodetection, IDiscoverableDeviceController, IUncertaintyOfMeasurement, ISecureDevice
	{		
		 /// <summary>
		 /// Check if temperature is stabilized
		 /// </summary>
		 /// <returns>True - stable, otherwise false</returns>
		public bool CheckTemperatatureIsStable()
		{
			return SerialCommunication.ReadTemperatureStability();
		}

		/// <summary>
		/// Reads emissivity from device
		/// </summary>
		/// <returns>emissivity determined from device</returns>
		public double ReadEmissivity()
		{
			return SerialCommunication.ReadEmissivity();
		}

		/// <summary>
		/// Reads temperature from device
		/// </summary>
		/// <returns>temperature determined from device</returns>
		public double ReadTemperature()
		{
			return SerialCommunication.ReadTemperature();
		}

		/// <summary>
		/// Set emissivity
		/// </summary>
		/// <param name="emissivity">emissivityvalue</param>
		/// <returns>true - if settings were successful, otherwise - false</returns>
		public bool SetEmissivity(double emissivity)
		{
			SerialCommunication.SetEmissivity(emissivity);
			// The check uses exact double equality. The frame rounds to two decimals, so a value
			// such as 0.955 is sent as "0.96" and then reported as not set.
			return emissivity == SerialCommunication.ReadEmissivity();
		}

		/// <summary>
		/// Sets temperature to device
		/// </summary>
		/// <param name="temperature">temperatur value</param>
		/// <returns>true - if setting successful, otherwise - false</returns>
		public bool SetTemperature(double temperature)
		{
			SerialCommunication.SetTemperature(temperature);
			// The value compared is the setpoint read back, not the measured temperature. The same
			// two-decimal rounding applies, so for example 35.005 fails the check.
			return temperature == SerialCommunication.ReadSettledTemperature();
		}

		/// <summary>
		/// Enable or disable infrared calibrator operation
		/// </summary>
		/// <param name="enable"><c>true</c> for enable operation, otherwise disable</param>
		public void SetEnable(bool enable)
		{
			SerialCommunication.SetEnable(enable);
		}

		/// <summary>
		/// Configure serial communication port before open if serial communication is used
		/// </summary>
		/// <returns>if configuration was set - true, otherwise false</returns>
		public override bool ConfigureSerialPortInitialParameters()
		{   
			if (!SerialPort.ImportPortProperties())
			{
				return false;
			}

			var deviceControlBlock = SerialPort.DeviceControlBlock;
			var communicationTimeouts = SerialPort.Timeouts;
			deviceControlBlock.BaudRate = Baudrate.Bauds9600;
			deviceControlBlock.Parity = Parity.NoParity;
			// Unlike the AUP1, this calibrator uses one stop bit, keeps DTR enabled, and has a 100
			// ms read constant instead of 2000 ms.
			deviceControlBlock.StopBits = StopBits.OneStopBit;
			deviceControlBlock.ByteSize = 8;
			deviceControlBlock.EofCharacter = 200;
			deviceControlBlock.RtsControl = RtsControl.Disable;
			deviceControlBlock.DtrControl = DtrControl.Enable;
			communicationTimeouts.ReadIntervalTimeout = 30;
			communicationTimeouts.ReadTotalTimeoutConstant = 100;
			communicationTimeouts.ReadTotalTimeoutMultiplier = 30;
			communicationTimeouts.WriteTotalTimeoutConstant = 100;
			communicationTimeouts.WriteTotalTimeoutMultiplier = 30;
			SerialPort.SetDeviceControlBlock(deviceControlBlock);
			SerialPort.SetTimeouts(communicationTimeouts, SerialPort.Delays);
			SerialPort.Purge(true, true, true, true);
			if (!SerialPort.SetPortProperties())
			{
				throw new InvalidPortSettingsException();
			}

			return true;
		}

		/// <summary>
		/// Test if port from serial controller is opened as background operation
		/// </summary>
		/// <returns>test result</returns>
		public ControllerTestResult TestClosedControllerInBackground()
		{
			var result = new ControllerTestResult();
			BackgroundProcedureController.Run(
								() =>
								{
									result = TestClosedController();
									return null;
								},
								Specialized.Properties.Resources.M_TestingDeviceControllerSettings);

			return result;
		}

		/// <summary>
		/// Test if port from serial controller is opened
		/// </summary>
		/// <returns>test result</returns>
		public ControllerTestResult TestClosedController()
		{
			var result = new ControllerTestResult();
			try
			{
				SerialPort.PortName = ControllerSettings.PortName;
				result.TestResult = InitializeSerialPort();
				if (result.TestResult)
				{
					// The reply is split on commas. Fields 0 to 2 form the message, and field 2 is
					// shown in brackets.
					var responce = SerialCommunication.CheckIdentification().Split(',');
					if (responce.Length > 0)
					{
						if (responce[0].ToUpper(CultureInfo.CurrentCulture).Contains("FLUKE"))
						{
							// This indexes fields 1 and 2. A "FLUKE" reply with fewer than three
							// fields throws IndexOutOfRangeException, which none of the catch
							// blocks handle.
							result.TestMessage = string.Format(CultureInfo.InvariantCulture, "{0} {1} {2} [{3}]", E.M_ConnectionSetWith, responce[0], responce[1], responce[2]);
						}

						// Success depends on a message having been set, so a reply that does not
						// contain "FLUKE" fails the test.
						result.TestResult = result.TestMessage.Length > 0;
					}
				}
			}
			catch (AnswerIncorrectException exception)
			{
				result.TestMessage = exception.Message;
				result.TestResult = false;
			}
			catch (NoResponseException exception)
			{
				result.TestMessage = exception.Message;
				result.TestResult = false;
			}
			catch (PortOperationException exception)
			{
				result.TestMessage = exception.Message;
				result.TestResult = false;
			}
			catch (ArgumentNullException exception)
			{
				result.TestMessage = exception.Message;
				result.TestResult = false;
			}
			catch (PortClosedException exception)
			{
				result.TestMessage = exception.Message;
				result.TestResult = false;
			}

			// The port is always closed after a closed-controller test, whether it passed or
			// failed.
			if (SerialPort.IsOpen)
			{
				SerialPort.Close();
			}

			SerialPort.SetBusyPortName(Device.Name, SerialPort.PortName, result.TestResult);
			return result;
		}

		/// <summary>
		/// Test if opened device is ok for this controller
		/// </summary>
		/// <returns>test result</returns>
		public ControllerTestResult TestOpenedController()
		{
			var testResult = new ControllerTestResult();
			try
			{
				var responce = SerialCommunication.CheckIdentification().Split(',');
				if (responce.Length > 0)
				{
					if (responce[0].ToUpper(CultureInfo.CurrentCulture).Contains("FLUKE"))
					{
						testResult.TestMessage = string.Format(CultureInfo.InvariantCulture, "{0} {1} {2} [{3}]", E.M_ConnectionSetWith, responce[0], responce[1], responce[2]);
					}

					testResult.TestResult = testResult.TestMessage.Length > 0;
				}
			}
			catch (AnswerIncorrectException exception)
			{
				testResult.TestMessage = exception.Message;
				testResult.TestResult = false;
			}
			catch (NoResponseException exception)
			{
				testResult.TestMessage = exception.Message;
				testResult.TestResult = false;
			}
			catch (PortOperationException exception)
			{
				testResult.TestMessage = exception.Message;
				testResult.TestResult = false;
			}
			catch (ArgumentNullException exception)
			{
				testResult.TestMessage = exception.Message;
				testResult.TestResult = false;
			}
			catch (PortClosedException exception)
			{
				testResult.TestMessage = exception.Message;
				testResult.TestResult = false;
			}

			SerialPort.SetBusyPortName(Device.Name, SerialPort.PortName, testResult.TestResult);
			return testResult;
		}

		/// <summary>
		/// Test if opened device is ok for this controller as background operation
		/// </summary>
		/// <returns>test result</returns>
		public ControllerTestResult TestOpenedControllerInBackground()
		{
			var result = new ControllerTestResult();
			BackgroundProcedureController.Run(() =>
					{
						result = TestOpenedController();
						return null;
					},
					Specialized.Properties.Resources.M_TestingDeviceControllerSettings);

			return result;
		}

		/// <summary>
		/// Execute identification procedure and return received data
		/// </summary>
		/// <returns>dictionary with all discovery parameters</returns>
		public DeviceDiscoveryResult ObtainDeviceDiscoveryParameters()
		{
			var deviceDiscovery = new DeviceDiscoveryResult();
			try
			{
				// OperationResult is set before the call, so the failures caught below must reset
				// it.
				deviceDiscovery.OperationResult = true;
				var preliminaryResult = SerialCommunication.CheckIdentification().Split(',');
				// The name is made from the manufacturer and model fields. A reply with no comma
				// throws IndexOutOfRangeException here.
				deviceDiscovery.DeviceName = preliminaryResult[0] + " " + preliminaryResult[1];
			}
			catch (AnswerIncorrectException exception)
			{
				deviceDiscovery.OperationResult = false;
				deviceDiscovery.ErrorMessage = exception.Message;
			}
			catch (NoResponseException exception)
			{
				deviceDiscovery.OperationResult = false;
				deviceDiscovery.ErrorMessage = exception.Message;
			}
			catch (PortOperationException exception)
			{
				deviceDiscovery.OperationResult = false;
				deviceDiscovery.ErrorMessage = exception.Message;
			}
			catch (ArgumentNullException exception)
			{
				deviceDiscovery.OperationResult = false;
				deviceDiscovery.ErrorMessage = exception.Message;
			}

			// The serial number is queried only after identification succeeded. If this second
			// query fails, the whole result is marked as failed.
			if (deviceDiscovery.OperationResult)
			{
				try
				{
					deviceDiscovery.SerialNumber = SerialCommunication.CheckSerialNumber();
				}
				catch (AnswerIncorrectException exception)
				{
					deviceDiscovery.OperationResult = false;
					deviceDiscovery.ErrorMessage = exception.Message;
				}
				catch (NoResponseException exception)
				{
					deviceDiscovery.OperationResult = false;
					deviceDiscovery.ErrorMessage = exception.Message;
				}
				catch (PortOperationException exception)
				{
					deviceDiscovery.OperationResult = false;
					deviceDiscovery.ErrorMessage = exception.Message;
				}
				catch (ArgumentNullException exception)
				{
					deviceDiscovery.OperationResult = false;
					deviceDiscovery.ErrorMessage = exception.Message;
				}
			}

			return deviceDiscovery;
		}

		/// <summary>
		/// Execute identification procedure and return received data as background operation
		/// </summary>
		/// <returns>dictionary with all discovery parameters</returns>
		public DeviceDiscoveryResult ObtainDeviceDiscoveryParametersInBackground()
		{
			var result = new DeviceDiscoveryResult();
			BackgroundProcedureController.Run(
								() =>
								{
									result = ObtainDeviceDiscoveryParameters();
									return null;
								},
								Specialized.Properties.Resources.M_GettingDeviceAdditionalInformations);

			return result;
		}

		/// <summary>
		/// Returns device name from serial communication
		/// </summary>
		/// <returns>device name from serial communication</returns>
		public string ObtainDeviceName()
		{
			return SerialCommunication.CheckIdentification();
		}

		/// <summary>
		/// Secure device if it is needed
		/// </summary>
		public void SecureDevice()
		{
			// To secure the device, it is driven to a setpoint of 40. The result of the read-back
			// check is ignored.
			SetTemperature(40);
		}

		/// <summary>
		/// Find settings for actual controller on free port of port list that is contained comma separated in settings file
		/// </summary>
		/// <param name="worker">The background worker.</param>
		/// <returns><c>true</c> if found settings for device, otherwise <c>false</c></returns>
		public bool AutoDetectSettings(BackgroundWorker worker)
		{
			var result = true;
			if (SerialPort.IsOpen)
			{
				result = SerialPort.Close();
			}

			int step = 1;
			int count = SerialPortHelpers.GetPortNames().Count();
			if (result)
			{
				var currentPortName = ControllerSettings.PortName;
				result = false;
				var occupiedPortName = this.SerialPort.GetBusyPortsName(Device.Name);
				var busyPortNames = this.SerialPort.GetBusyPortsNames().Where(port => port != currentPortName && port != occupiedPortName).ToList();
				// The ordering is the same as in the AUP1 controller: the configured port first,
				// then free ports, then ports busy with other devices.
				var organizedPorts = SerialPortHelpers.GetPortNames().OrderBy(x => x == currentPortName ? 0 : (busyPortNames.Contains(x) ? 2 : 1));
				foreach (var port in organizedPorts)
				{
					if (worker.CancellationPending)
					{
						result = false;
						break;
					}

					worker.ReportProgress((step * 100) / count, port + ", [" + step + "/" + count + "]");
					step++;
					try
					{
						ControllerSettings.PortName = port;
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

				if (result)
				{
					ControllerSettings.PortName = SerialPort.PortName;
				}
				else
				{
					ControllerSettings.PortName = currentPortName;
				}
			}

			return result;
		}

		/// <summary>
		/// Calculates uncertainty of measurment
		/// </summary>
		/// <param name="measurmentValue">Value has been measured</param>
		/// <param name="measurementFunction">calculates uncertainty as absolut</param>
		/// <returns>Object of uncertainty of measured value. Class marked as sealed</returns>
		public UncertaintyOfMeasurementResult Uncertainty(double measurmentValue, MeasurementFunction measurementFunction)
		{
			// The 4180 uncertainty model is used. Fluke4181SerialController hides this method with
			// its own model.
			return UncertaintyOfMeasurement.UncertaintyFluke4180(measurmentValue, measurementFunction);
		}
	}
}
