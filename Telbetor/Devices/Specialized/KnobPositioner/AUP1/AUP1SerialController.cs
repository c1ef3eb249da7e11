namespace Telbetor.Devices.Specialized.KnobPositioner.AUP1
{
	using Communication.Exceptions;
	using ComponentModel;
	using Enums;
	using IO.SerialCommunication;
	using Telbetor.IO.SerialCommunication.Advanced;
	using Telbetor.SF;
	using Resources = Properties.Resources;
	using System;
	using System.ComponentModel;
	using System.Linq;
	using System.Globalization;
	using System.Drawing;

	/// <summary>
	/// Realizes communication between controller and Device AUP1 via serial communication
	/// </summary>
	[ComponentDataStoragePlace("AUP1")]
	[ComponentDescription("CID_AUP1SerialController")]
	[DeviceControllerOpenAccessTime(DeviceControllerOpenAccessTime.ConnectionOutsideProcedure)]
	public class AUP1SerialController : SerialPortDeviceController<AUP1SerialCommunication, AUP1FrameBuilder, SerialPortDeviceControllerSettings>, IKnobPositionerFunctionality, IControllerTestability, ISettingsAutodetection, IDiscoverableDeviceController
	{
		/// <summary>
		/// Set minimal value of knob angle if AUP1 after execute procedure need move back on home position
		/// </summary>
		private float m_MinAngle;

		/// <summary>
		/// Set maximal value of knob angle if AUP1 after execute procedure need move back on home position
		/// </summary>
		private float m_MaxAngle;

		/// <summary>
		/// Determine that AUP1 position is set(angle position)
		/// </summary>
		private bool m_AnglesSet;

		/// <summary>
		/// Set offset angle of knobpositioner knob
		/// </summary>
		private float m_KnobAngleOffset;

		/// <summary>
		/// Initializes a new instance of the <see cref="AUP1SerialController"/> class.
		/// </summary>
		public AUP1SerialController() :
			base()
		{
			// Until SetMaximalAngles or SetKnobRangeAndOffset is called, moves are limited to one
			// full turn either way, from -360 to 360 degrees.
			m_MinAngle = -360;
			m_MaxAngle = 360;
			SchemaImage = null;
			ControllerVisibleSettingsType = ControllerVisibleSettingsTypes.NotDefined;
		}

		/// <summary>
		/// Gets or sets a value indicating whether AUP1 is set in specified angle position
		/// </summary>
		public bool SetAngles
		{
			get
			{
				return m_AnglesSet;
			}

			set
			{
				m_AnglesSet = value;
			}
		}

		/// <summary>
		/// Execute identification procedure and return received data
		/// </summary>
		/// <returns>result of identification procedure</returns>
		public DeviceDiscoveryResult ObtainDeviceDiscoveryParameters()
		{
			// Every failure is caught and returned as a result with OperationResult false, so
			// discovery does not throw for these exception types.
			var deviceDiscovery = new DeviceDiscoveryResult();
			try
			{
				deviceDiscovery.DeviceName = SerialCommunication.ObtainDeviceName();
				deviceDiscovery.OperationResult = true;
				// The serial number is always left empty, because this path reads only the device
				// name.
				deviceDiscovery.SerialNumber = string.Empty;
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

			return deviceDiscovery;
		}

		/// <summary>
		/// Returns device name from serial communication
		/// </summary>
		/// <returns>device name from serial communication</returns>
		public string ObtainDeviceName()
		{
			return SerialCommunication.ObtainDeviceName();
		}

		/// <summary>
		/// Test if opened device is ok for this controller
		/// </summary>
		/// <returns>test result</returns>
		public ControllerTestResult TestOpenedController()
		{
			// TestResult is set to true only when the name contains "AUP-1". If the name does not
			// match, it keeps its default value and TestMessage is not set.
			var testResult = new ControllerTestResult();
			try
			{
				var resultList = SerialCommunication.ObtainDeviceName();
				// The match is case-sensitive here. TestClosedController upper-cases the name
				// before it compares.
				if (resultList.Contains("AUP-1"))
				{
					// The device is queried a second time for the message text, so this path takes
					// two round trips.
					testResult.TestMessage = SerialCommunication.ObtainDeviceName();
					testResult.TestResult = true;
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

			// The port is registered as busy for this device only when the test passed. Otherwise
			// it is released, so auto-detection of other devices can try it.
			SerialPort.SetBusyPortName(Device.Name, SerialPort.PortName, testResult.TestResult);
			return testResult;
		}

		/// <summary>
		/// Test if port from serial controller is opened
		/// </summary>
		/// <returns>test result</returns>
		public ControllerTestResult TestClosedController()
		{
			var testResult = new ControllerTestResult();
			try
			{
				// The port named in the settings is applied before opening. AutoDetectSettings
				// depends on this, because it changes ControllerSettings.PortName for each
				// candidate.
				SerialPort.PortName = ControllerSettings.PortName;
				testResult.TestResult = InitializeSerialPort();
				if (testResult.TestResult)
				{
					var name = SerialCommunication.ObtainDeviceName();
					// The comparison upper-cases the name first, so "aup-1" and "AUP-1" both count
					// as a match.
					if (name.ToUpper(CultureInfo.CurrentCulture).Contains("AUP-1"))
					{
						testResult.TestMessage = string.Format("{0} {1}", Telbetor.Devices.Properties.Resources.M_ConnectionSetWith, name);
					}
					else
					{
						testResult.TestResult = false;
					}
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

			// The port is closed on every path, whether the test passed or failed. A
			// closed-controller test must leave the port as it found it.
			if (SerialPort.IsOpen)
			{
				SerialPort.Close();
			}

			SerialPort.SetBusyPortName(Device.Name, SerialPort.PortName, testResult.TestResult);
			return testResult;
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
				// Detection is skipped if the port that is already open cannot be closed, and
				// false is returned.
				result = SerialPort.Close();
			}

			int step = 1;
			// The percentage below divides by count. When no ports exist, the loop body never
			// runs, so no division by zero happens.
			int count = SerialPortHelpers.GetPortNames().Count();
			if (result)
			{
				var currentPortName = ControllerSettings.PortName;
				// Ports held by other devices are pushed to the end of the scan. The current port
				// and this device's own port are excluded from that busy list.
				var occupiedPortName = this.SerialPort.GetBusyPortsName(Device.Name);
				var busyPortNames = this.SerialPort.GetBusyPortsNames().Where(port => port != currentPortName && port != occupiedPortName).ToList();
				// Scan order is: the configured port first (key 0), then free ports (key 1), then
				// ports busy with other devices (key 2). OrderBy is stable, so ports with the same
				// key keep the order the system listed them in.
				var organizedPorts = SerialPortHelpers.GetPortNames().OrderBy(x => x == currentPortName ? 0 : (busyPortNames.Contains(x) ? 2 : 1));
				result = false;
				foreach (var port in organizedPorts)
				{
					if (worker.CancellationPending)
					{
						result = false;
						break;
					}

					// For example, the 3rd of 4 ports reports (3*100)/4 = 75 percent, with the
					// text "COM5, [3/4]".
					worker.ReportProgress((step * 100) / count, port + ", [" + step + "/" + count + "]");
					step++;
					try
					{
						// The candidate must be written to settings, because TestClosedController
						// reads the port from ControllerSettings.
						ControllerSettings.PortName = port;
						result = TestClosedController().TestResult;
						if (result)
						{
							break;
						}
					}
					catch (AnswerIncorrectException)
					{
						result = false;
					}
					catch (NoResponseException)
					{
						result = false;
					}
					catch (PortOperationException)
					{
						result = false;
					}
					catch (ArgumentNullException)
					{
						result = false;
					}
				}

				if (result)
				{
					// On success, the name of the port that answered is saved. On failure or
					// cancel, the original port name is restored so the settings are not left
					// pointing at the last port tried.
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
			// The line is fixed at 9600 baud, 8 data bits, no parity and two stop bits, with RTS
			// and DTR held off.
			deviceControlBlock.BaudRate = Baudrate.Bauds9600;
			deviceControlBlock.Parity = Parity.NoParity;
			deviceControlBlock.StopBits = StopBits.TwoStopBits;
			deviceControlBlock.ByteSize = 8;
			deviceControlBlock.EofCharacter = 200;
			deviceControlBlock.RtsControl = RtsControl.Disable;
			deviceControlBlock.DtrControl = DtrControl.Disable;
			SerialPort.SetDeviceControlBlock(deviceControlBlock);
			// A read may wait up to 2000 ms plus 30 ms per byte, and gaps between bytes are
			// limited to 30 ms.
			communicationTimeouts.ReadIntervalTimeout = 30;
			communicationTimeouts.ReadTotalTimeoutConstant = 2000;
			communicationTimeouts.ReadTotalTimeoutMultiplier = 30;
			communicationTimeouts.WriteTotalTimeoutConstant = 100;
			communicationTimeouts.WriteTotalTimeoutMultiplier = 30;
			SerialPort.SetTimeouts(communicationTimeouts, SerialPort.Delays);
			// Both buffers are purged before the properties are applied, so stale bytes cannot be
			// read as the first answer.
			SerialPort.Purge(true, true, true, true);
			if (!SerialPort.SetPortProperties())
			{
				// A port whose properties were imported but cannot be set is treated as an error
				// rather than a false result.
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
			// The lambda writes the captured result. This depends on Run waiting for the lambda to
			// finish before this method returns its value.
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
		/// Reset actual angle position to 0 angle position, move angle will be 1°
		/// </summary>
		public void ResetAngle()
		{
			SerialCommunication.ResetAngle();
		}

		/// <summary>
		/// Switch knob positioner in specified knob angle position
		/// </summary>
		/// <param name="angle">switch to an angle position</param>
		/// <param name="knobInfoText">informative text for knob</param>
		/// <param name="knobInfoImage">Picture with knob position</param>
		public void SwitchKnobPosition(float angle, string knobInfoText, Image knobInfoImage)
		{
			// The target angle is passed together with the current limits, so range enforcement
			// happens in the communication layer.
			SerialCommunication.SetAngle(angle, m_MinAngle, m_MaxAngle);
		}

		/// <summary>
		/// Set maximal angle position knob can move for specified proccess or in idle mode
		/// </summary>
		/// <param name="minAngle">minimal possible angle position</param>
		/// <param name="maxAngle">maximal possible angle position</param>
		public void SetMaximalAngles(float minAngle, float maxAngle)
		{
			m_MaxAngle = maxAngle;
			m_MinAngle = minAngle;
		}

		/// <summary>
		/// Choose position number in aup1 
		/// </summary>
		/// <param name="knobPosition">position to choose</param>
		/// <param name="knobInfoText">informative text for knob</param>
		/// <param name="knobInfoImage">Picture with knob position</param>
		public void SwitchKnobPosition(int knobPosition, string knobInfoText, Image knobInfoImage)
		{
			// The position number is turned into an angle. For example, an offset of 30 at
			// position 3 gives 90 degrees.
			SerialCommunication.SetAngle(m_KnobAngleOffset * knobPosition, m_MinAngle, m_MaxAngle);
		}

		/// <summary>
		/// Set minimal position number (added as step according to offset angle), maximal position number(added as step according to offset angle) and offset angle of knob
		/// </summary>
		/// <param name="knobAngleOffset">offset angle</param>
		/// <param name="minimalPosition">minimal knob position</param>
		/// <param name="maximalPosition">maximal knob position</param>
		public void SetKnobRangeAndOffset(float knobAngleOffset, int minimalPosition, int maximalPosition)
		{
			// The limits scale with the offset. For example, an offset of 30 with positions -2 to
			// 5 gives -60 to 150 degrees. A negative offset makes the minimum larger than the
			// maximum.
			m_MaxAngle = maximalPosition * knobAngleOffset;
			m_MinAngle = minimalPosition * knobAngleOffset;
			m_KnobAngleOffset = knobAngleOffset;
		}
	}
}
