/*
 * Drives a serial linear power supply through command frames, and offers that device as a
 * discoverable, testable and auto-detectable controller. Frames come from MotechFrameBuilder.
 * MotechSerialCommunication writes each frame, reads the reply and accepts it only if it ends with
 * a fixed trailer and is not a refusal. Its getters then parse the serial port's input buffer, so
 * they depend on that buffer still holding the reply just checked. MotechSerialController runs
 * each device operation through BackgroundProcedureController. Each setpoint call first selects
 * independent tracking and ends by switching the outputs on. For port detection,
 * AutoDetectSettings tries ports in order through TestClosedController, which opens the port,
 * checks the model, closes it and records whether the port is busy.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using System.Threading;
using Telbetor;
using Telbetor.ComponentModel;
using Telbetor.Devices;
using Telbetor.Devices.Communication;
using Telbetor.Devices.Communication.Exceptions;
using Telbetor.Devices.Specialized.Properties;
using Telbetor.IO.SerialCommunication;
using Telbetor.IO.SerialCommunication.Advanced;
using Telbetor.SF;

namespace Telbetor.Devices.Specialized.LinearPowerSupply.Motech
{
	/// <summary>
	/// Every command goes through CommunicateWithConfirmation. Channel argument 1 is used for the
	/// Plus methods and 2 for the Minus methods, in both setters and getters.
	/// </summary>
	public class MotechSerialCommunication : SerialPortDeviceCommunicationWithFrameBuilder<MotechFrameBuilder>
	{
		internal void SetVoltagePlus(double voltage)
		{
			CommunicateWithConfirmation(base.FrameBuilder.CreateSetVoltageFrame(1, voltage));
		}

		internal void SetVoltageMinus(double voltage)
		{
			CommunicateWithConfirmation(base.FrameBuilder.CreateSetVoltageFrame(2, voltage));
		}

		internal double GetVoltagePlus()
		{
			CommunicateWithConfirmation(base.FrameBuilder.CreateOutVoltageFrame(1));
			return Convert.ToDouble(Encoding.ASCII.GetString(base.SerialPort.GetInputBuffer(), 0, 6), MotechFrameBuilder.Format.NumberFormatInfo);
		}

		internal double GetVoltageMinus()
		{
			CommunicateWithConfirmation(base.FrameBuilder.CreateOutVoltageFrame(2));
			return Convert.ToDouble(Encoding.ASCII.GetString(base.SerialPort.GetInputBuffer(), 0, 6), MotechFrameBuilder.Format.NumberFormatInfo);
		}

		internal void SetCurrentPlus(double current)
		{
			CommunicateWithConfirmation(base.FrameBuilder.CreateSetCurrentFrame(1, current));
		}

		internal void SetCurrentMinus(double current)
		{
			CommunicateWithConfirmation(base.FrameBuilder.CreateSetCurrentFrame(2, current));
		}

		internal double GetCurrentPlus()
		{
			CommunicateWithConfirmation(base.FrameBuilder.CreateOutCurrentFrame(1));
			return Convert.ToDouble(Encoding.ASCII.GetString(base.SerialPort.GetInputBuffer(), 0, 6), MotechFrameBuilder.Format.NumberFormatInfo);
		}

		internal double GetCurrentMinus()
		{
			CommunicateWithConfirmation(base.FrameBuilder.CreateOutCurrentFrame(2));
			return Convert.ToDouble(Encoding.ASCII.GetString(base.SerialPort.GetInputBuffer(), 0, 6), MotechFrameBuilder.Format.NumberFormatInfo);
		}

		internal void SetOutputOn()
		{
			// A single frame sets the state of all outputs at once, not one channel.
			CommunicateWithConfirmation(base.FrameBuilder.CreateSetAllOutputStateFrame(state: true));
		}

		internal void SetOutputOff()
		{
			CommunicateWithConfirmation(base.FrameBuilder.CreateSetAllOutputStateFrame(state: false));
		}

		internal void SetTrackModeIndependent()
		{
			// The track frame takes 0 here and 1 or 2 in the next two methods.
			CommunicateWithConfirmation(base.FrameBuilder.CreateSetTrackFrame(0));
		}

		internal void SetTrackModeChannel1()
		{
			CommunicateWithConfirmation(base.FrameBuilder.CreateSetTrackFrame(1));
		}

		internal void SetTrackModeChannel2()
		{
			CommunicateWithConfirmation(base.FrameBuilder.CreateSetTrackFrame(2));
		}

		internal string CheckModel()
		{
			string result = string.Empty;
			CommunicateWithConfirmation(base.FrameBuilder.CreateCheckModelFrame());
			// Takes BytesRead - 15 characters starting at offset 2. For example, a 27-byte reply
			// yields the 12 characters at indices 2 to 13. A reply shorter than 15 bytes gives a
			// negative length, and GetString then throws ArgumentOutOfRangeException.
			result = Encoding.ASCII.GetString(base.SerialPort.GetInputBuffer(), 2, base.SerialPort.BytesRead - 15);
			return result;
		}

		internal string CheckVersion()
		{
			CommunicateWithConfirmation(base.FrameBuilder.CreateCheckVersionFrame());
			// Uses the same length as CheckModel but starts at offset 6. A 27-byte reply therefore
			// yields indices 6 to 17.
			return Encoding.ASCII.GetString(base.SerialPort.GetInputBuffer(), 6, base.SerialPort.BytesRead - 15);
		}

		/// <summary>
		/// Sends one frame and checks the reply in a fixed order: null frame, write failure, no
		/// reply, empty reply, wrong trailer, refusal. Each failure throws, so a caller that
		/// returns normally can trust the input buffer's shape.
		/// </summary>
		private void CommunicateWithConfirmation(byte[] initialFrame)
		{
			if (initialFrame == null)
			{
				throw new ArgumentNullException("initialFrame");
			}
			// The frame is loaded into the port's output buffer first. Write is then given only
			// the length to send, after a 200 ms pause.
			base.SerialPort.SetOutputBuffer(initialFrame);
			Thread.Sleep(200);
			if (!base.SerialPort.Write(initialFrame.Length))
			{
				throw new Telbetor.IO.SerialCommunication.PortOperationException();
			}
			// When Read reports false, no reply was received and the command fails.
			if (!base.SerialPort.Read(25, 0))
			{
				throw new NoResponseException(base.Device);
			}
			// A Read that succeeds but delivers zero bytes is treated the same as no reply.
			if (base.SerialPort.BytesRead <= 0)
			{
				throw new NoResponseException(base.Device);
			}
			// The reply must be longer than 5 bytes and its last six bytes must match a fixed
			// sequence; otherwise AnswerIncorrectException is thrown. The length check comes first
			// so that the BytesRead - 6 index is never negative.
			if (base.SerialPort.BytesRead <= 5 || base.SerialPort.InputBufferBytes[base.SerialPort.BytesRead - 6] != 13 || base.SerialPort.InputBufferBytes[base.SerialPort.BytesRead - 5] != 10 || base.SerialPort.InputBufferBytes[base.SerialPort.BytesRead - 4] != 79 || base.SerialPort.InputBufferBytes[base.SerialPort.BytesRead - 3] != 75 || base.SerialPort.InputBufferBytes[base.SerialPort.BytesRead - 2] != 13 || base.SerialPort.InputBufferBytes[base.SerialPort.BytesRead - 1] != 10)
			{
				throw new AnswerIncorrectException(base.Device);
			}
			// A reply of exactly 15 bytes whose bytes 2 to 6 match a fixed sequence is a refusal.
			// Such a reply has already passed the trailer check above, so a refusal also ends with
			// that trailer.
			if (base.SerialPort.BytesRead == 15 && base.SerialPort.InputBufferBytes[2] == 69 && base.SerialPort.InputBufferBytes[3] == 82 && base.SerialPort.InputBufferBytes[4] == 82 && base.SerialPort.InputBufferBytes[5] == 79 && base.SerialPort.InputBufferBytes[6] == 82)
			{
				throw new CommandRefusedException(base.Device);
			}
		}
	}
	/// <summary>
	/// Unlike the manual controller, this one opens device access when the controller is created.
	/// </summary>
	[ComponentDataStoragePlace("Motech")]
	[DeviceControllerOpenAccessTime(DeviceControllerOpenAccessTime.DuringDeviceControllerCreation)]
	[ComponentDescription("CID_MotechSerialController")]
	public class MotechSerialController : SerialPortDeviceController<MotechSerialCommunication, MotechFrameBuilder, SerialPortDeviceControllerSettings>, ILinearPowerSupplyFunctionality, ISettingsAutodetection, IControllerTestability, IDiscoverableDeviceController, ISecureDevice
	{
		public MotechSerialController()
		{
			base.SchemaImage = Resources.I_MotechLPSSchemaImage;
		}

		/// <summary>
		/// A failure reading the model makes the whole result fail, with a message prefixed by the
		/// device name. A failure reading the version is swallowed, so SoftwareVersion stays at
		/// whatever a fresh DeviceDiscoveryResult holds.
		/// </summary>
		public DeviceDiscoveryResult ObtainDeviceDiscoveryParameters()
		{
			DeviceDiscoveryResult deviceDiscoveryResult = new DeviceDiscoveryResult();
			try
			{
				deviceDiscoveryResult.OperationResult = true;
				deviceDiscoveryResult.DeviceName = base.SerialCommunication.CheckModel();
				try
				{
					deviceDiscoveryResult.SoftwareVersion = base.SerialCommunication.CheckVersion();
				}
				catch
				{
				}
			}
			catch (Exception ex)
			{
				deviceDiscoveryResult.OperationResult = false;
				deviceDiscoveryResult.ErrorMessage = "[" + base.Device.Name + "]" + ex.Message;
			}
			return deviceDiscoveryResult;
		}

		public DeviceDiscoveryResult ObtainDeviceDiscoveryParametersInBackground()
		{
			DeviceDiscoveryResult deviceDiscoveryResult = new DeviceDiscoveryResult();
			// The delegate replaces the captured local. If Run never invokes it, the freshly
			// created result is returned.
			base.BackgroundProcedureController.Run(delegate
			{
				deviceDiscoveryResult = ObtainDeviceDiscoveryParameters();
				return null;
			}, Resources.M_GettingDeviceAdditionalInformations);
			return deviceDiscoveryResult;
		}

		public string ObtainDeviceName()
		{
			// This method always throws, whatever the device state.
			throw new NotImplementedException("[" + base.Device.Name + "]" + Telbetor.Devices.Specialized.Properties.Resources.E_DeviceOutOfRange);
		}

		public void SetDCVoltage(double voltage, double maxCurrent)
		{
			base.BackgroundProcedureController.Run(delegate
			{
				// Every setpoint method here selects independent tracking before sending values,
				// and switches the outputs on last.
				base.SerialCommunication.SetTrackModeIndependent();
				// The sign chooses the channel: 5.0 goes to the plus channel, and -5.0 goes to the
				// minus channel unchanged. Zero counts as plus.
				if (voltage >= 0.0)
				{
					base.SerialCommunication.SetVoltagePlus(voltage);
					base.SerialCommunication.SetCurrentPlus(maxCurrent);
					base.SerialCommunication.SetOutputOn();
				}
				else
				{
					base.SerialCommunication.SetVoltageMinus(voltage);
					base.SerialCommunication.SetCurrentMinus(maxCurrent);
					base.SerialCommunication.SetOutputOn();
				}
				return null;
			}, Resources.M_Operating + " : " + base.Device.GetControllerName(GetType()));
		}

		public double ObtainDC()
		{
			// Stays NaN if the delegate never runs, so callers can detect a reading that did not
			// happen.
			double result = double.NaN;
			base.BackgroundProcedureController.Run(delegate
			{
				// Reports the plus channel's current only.
				result = base.SerialCommunication.GetCurrentPlus();
				return null;
			}, Resources.M_Operating + " : " + base.Device.GetControllerName(GetType()));
			return result;
		}

		public void SetAllPowerSupplyOutputsOff()
		{
			// Selects independent tracking, zeroes both voltages and both current limits, and then
			// switches the outputs off. An exception part way through leaves the later commands
			// unsent.
			base.BackgroundProcedureController.Run(delegate
			{
				base.SerialCommunication.SetTrackModeIndependent();
				base.SerialCommunication.SetVoltageMinus(0.0);
				base.SerialCommunication.SetVoltagePlus(0.0);
				base.SerialCommunication.SetCurrentMinus(0.0);
				base.SerialCommunication.SetCurrentPlus(0.0);
				base.SerialCommunication.SetOutputOff();
				return null;
			}, Resources.M_Operating + " : " + base.Device.GetControllerName(GetType()));
		}

		public void SetPowerSupplyStandby(bool state)
		{
			base.BackgroundProcedureController.Run(delegate
			{
				// True means standby, which switches the outputs off; false switches them back on.
				// No setpoints are touched.
				if (state)
				{
					base.SerialCommunication.SetOutputOff();
				}
				else
				{
					base.SerialCommunication.SetOutputOn();
				}
				return null;
			}, Resources.M_Operating + " : " + base.Device.GetControllerName(GetType()));
		}

		public void SetDCPlusVoltage(double voltage)
		{
			base.BackgroundProcedureController.Run(delegate
			{
				base.SerialCommunication.SetTrackModeIndependent();
				base.SerialCommunication.SetVoltagePlus(voltage);
				base.SerialCommunication.SetOutputOn();
				return null;
			}, Resources.M_Operating + " : " + base.Device.GetControllerName(GetType()));
		}

		public void SetDCMinusVoltage(double voltage)
		{
			base.BackgroundProcedureController.Run(delegate
			{
				base.SerialCommunication.SetTrackModeIndependent();
				base.SerialCommunication.SetVoltageMinus(voltage);
				base.SerialCommunication.SetOutputOn();
				return null;
			}, Resources.M_Operating + " : " + base.Device.GetControllerName(GetType()));
		}

		public void SetDCPlusVoltage(double voltage, double maxCurrent)
		{
			base.BackgroundProcedureController.Run(delegate
			{
				base.SerialCommunication.SetTrackModeIndependent();
				base.SerialCommunication.SetVoltagePlus(voltage);
				base.SerialCommunication.SetCurrentPlus(maxCurrent);
				base.SerialCommunication.SetOutputOn();
				return null;
			}, Resources.M_Operating + " : " + base.Device.GetControllerName(GetType()));
		}

		public void SetDCMinusVoltage(double voltage, double maxCurrent)
		{
			base.BackgroundProcedureController.Run(delegate
			{
				base.SerialCommunication.SetTrackModeIndependent();
				base.SerialCommunication.SetVoltageMinus(voltage);
				base.SerialCommunication.SetCurrentMinus(maxCurrent);
				base.SerialCommunication.SetOutputOn();
				return null;
			}, Resources.M_Operating + " : " + base.Device.GetControllerName(GetType()));
		}

		public double GetDCPlusVoltage()
		{
			double result = double.NaN;
			base.BackgroundProcedureController.Run(delegate
			{
				result = base.SerialCommunication.GetVoltagePlus();
				return null;
			}, Resources.M_Operating + " : " + base.Device.GetControllerName(GetType()));
			return result;
		}

		public double GetDCMinusVoltage()
		{
			double result = double.NaN;
			base.BackgroundProcedureController.Run(delegate
			{
				result = base.SerialCommunication.GetVoltageMinus();
				return null;
			}, Resources.M_Operating + " : " + base.Device.GetControllerName(GetType()));
			return result;
		}

		public void SetDCPlusMaxCurrent(double current)
		{
			base.BackgroundProcedureController.Run(delegate
			{
				// Switches the outputs on even though only the current limit was asked for.
				base.SerialCommunication.SetTrackModeIndependent();
				base.SerialCommunication.SetCurrentPlus(current);
				base.SerialCommunication.SetOutputOn();
				return null;
			}, Resources.M_Operating + " : " + base.Device.GetControllerName(GetType()));
		}

		public void SetDCMinusMaxCurrent(double current)
		{
			base.BackgroundProcedureController.Run(delegate
			{
				base.SerialCommunication.SetTrackModeIndependent();
				base.SerialCommunication.SetCurrentMinus(current);
				base.SerialCommunication.SetOutputOn();
				return null;
			}, Resources.M_Operating + " : " + base.Device.GetControllerName(GetType()));
		}

		public void SetDCPlusMaxCurrent(double current, double voltage)
		{
			base.BackgroundProcedureController.Run(delegate
			{
				// The current comes first in the parameters, but the voltage is sent first.
				base.SerialCommunication.SetTrackModeIndependent();
				base.SerialCommunication.SetVoltagePlus(voltage);
				base.SerialCommunication.SetCurrentPlus(current);
				base.SerialCommunication.SetOutputOn();
				return null;
			}, Resources.M_Operating + " : " + base.Device.GetControllerName(GetType()));
		}

		public void SetDCMinusMaxCurrent(double current, double voltage)
		{
			base.BackgroundProcedureController.Run(delegate
			{
				base.SerialCommunication.SetTrackModeIndependent();
				base.SerialCommunication.SetVoltageMinus(voltage);
				base.SerialCommunication.SetCurrentMinus(current);
				base.SerialCommunication.SetOutputOn();
				return null;
			}, Resources.M_Operating + " : " + base.Device.GetControllerName(GetType()));
		}

		public double GetDCPlusCurrent()
		{
			double result = double.NaN;
			base.BackgroundProcedureController.Run(delegate
			{
				result = base.SerialCommunication.GetCurrentPlus();
				return null;
			}, Resources.M_Operating + " : " + base.Device.GetControllerName(GetType()));
			return result;
		}

		public double GetDCMinusCurrent()
		{
			double result = double.NaN;
			base.BackgroundProcedureController.Run(delegate
			{
				result = base.SerialCommunication.GetCurrentMinus();
				return null;
			}, Resources.M_Operating + " : " + base.Device.GetControllerName(GetType()));
			return result;
		}

		/// <summary>
		/// Returns false only when the port properties cannot be imported. It sets the line to 2400
		/// baud, 8 data bits, no parity and one stop bit, applies the timeouts and then the control
		/// block, and purges the port. It throws InvalidPortSettingsException if the properties
		/// cannot be written back.
		/// </summary>
		public override bool ConfigureSerialPortInitialParameters()
		{
			if (!base.SerialPort.ImportPortProperties())
			{
				return false;
			}
			DeviceControlBlock deviceControlBlock = base.SerialPort.DeviceControlBlock;
			CommunicationTimeouts communicationTimeouts = base.SerialPort.Timeouts;
			deviceControlBlock.BaudRate = Baudrate.Bauds2400;
			deviceControlBlock.Parity = Parity.NoParity;
			deviceControlBlock.StopBits = StopBits.OneStopBit;
			deviceControlBlock.ByteSize = 8;
			deviceControlBlock.EofCharacter = 200;
			deviceControlBlock.RtsControl = RtsControl.Disabled;
			deviceControlBlock.DtrControl = DtrControl.Enabled;
			communicationTimeouts.ReadIntervalTimeout = 150u;
			// Under the usual serial timeout rule, a read of n bytes may take 300 + 30·n ms in
			// total; 20 bytes allow 900 ms. Writes allow 100 + 30·n ms.
			communicationTimeouts.ReadTotalTimeoutConstant = 300u;
			communicationTimeouts.ReadTotalTimeoutMultiplier = 30u;
			communicationTimeouts.WriteTotalTimeoutConstant = 100u;
			communicationTimeouts.WriteTotalTimeoutMultiplier = 30u;
			base.SerialPort.SetTimeouts(communicationTimeouts, base.SerialPort.Delays);
			base.SerialPort.SetDeviceControlBlock(deviceControlBlock);
			base.SerialPort.Purge(true, true, true, true);
			if (!base.SerialPort.SetPortProperties())
			{
				throw new InvalidPortSettingsException();
			}
			return true;
		}

		public bool AutoDetectSettings(System.ComponentModel.BackgroundWorker worker)
		{
			bool operationCompleted = true;
			// An open port is closed first. If closing fails, no port is scanned and false is
			// returned.
			if (base.SerialPort.IsOpen)
			{
				operationCompleted = base.SerialPort.Close();
			}
			int step = 1;
			int total = SerialPortHelpers.GetPortNames().Count();
			if (operationCompleted)
			{
				string currentPortName = base.ControllerSettings.PortName;
				string occupiedPortName = base.SerialPort.GetBusyPortsName(base.Device.Name);
				// The busy list leaves out the configured port and the port this device already
				// holds, so neither is pushed to the end.
				List<string> busyPortNames = base.SerialPort.GetBusyPortsNames().Where((string port) => port != currentPortName && port != occupiedPortName).ToList();
				operationCompleted = false;
				// Sort keys: the configured port gets 0, free ports 1 and busy ports 2. OrderBy
				// keeps the original order within a group, so ports A (configured), B (busy) and C
				// come out as A, C, B.
				string[] orderedPortNames = (from x in SerialPortHelpers.GetPortNames()
					orderby (!(x == currentPortName)) ? ((!busyPortNames.Contains(x)) ? 1 : 2) : 0
					select x).ToArray();
				foreach (string portName in orderedPortNames)
				{
					if (worker.CancellationPending)
					{
						operationCompleted = false;
						break;
					}
					// For 4 ports, progress reports 25, 50, 75 and 100. With no ports the loop
					// never runs, so no division by zero occurs.
					worker.ReportProgress(step * 100 / total, portName + ", [" + step + "/" + total + "]");
					step++;
					try
					{
						base.ControllerSettings.PortName = portName;
						// Each candidate is tested through a full open, check and close, and the
						// scan stops at the first port that answers correctly.
						operationCompleted = TestClosedController().TestResult;
						if (operationCompleted)
						{
							break;
						}
					}
					catch (Exception)
					{
						// An exception on one port only rules out that port; the scan continues.
						operationCompleted = false;
					}
				}
				if (operationCompleted)
				{
					// On success, the name the port was set to during the last test is kept. On
					// cancellation or failure, the original port name is restored.
					base.ControllerSettings.PortName = base.SerialPort.PortName;
				}
				else
				{
					base.ControllerSettings.PortName = currentPortName;
				}
			}
			return operationCompleted;
		}

		/// <summary>
		/// Uses the already opened port. The version is never read, so the message always ends with
		/// a space after the model.
		/// </summary>
		public ControllerTestResult TestOpenedController()
		{
			ControllerTestResult controllerTestResult = new ControllerTestResult();
			try
			{
				string modelName = base.SerialCommunication.CheckModel();
				string softwareVersion = string.Empty;
				if (modelName.Length > 0)
				{
					controllerTestResult.TestMessage = string.Format(CultureInfo.InvariantCulture, "{0} {1} {2}", Telbetor.Devices.Properties.Resources.M_ConnectionSetWith, modelName, softwareVersion);
				}
				controllerTestResult.TestResult = controllerTestResult.TestMessage.Length > 0;
			}
			catch (Exception ex)
			{
				controllerTestResult.TestMessage = "[" + base.Device.Name + "]" + ex.Message;
				controllerTestResult.TestResult = false;
			}
			// Records the port as busy or free for this device according to the test result.
			base.SerialPort.SetBusyPortName(base.Device.Name, base.SerialPort.PortName, controllerTestResult.TestResult);
			return controllerTestResult;
		}

		public ControllerTestResult TestClosedController()
		{
			ControllerTestResult controllerTestResult = new ControllerTestResult();
			try
			{
				// The port name is taken from the settings before opening, so AutoDetectSettings
				// can test a port just by changing ControllerSettings.PortName.
				base.SerialPort.PortName = base.ControllerSettings.PortName;
				controllerTestResult.TestResult = InitializeSerialPort();
				if (controllerTestResult.TestResult)
				{
					string modelName = base.SerialCommunication.CheckModel();
					string softwareVersion = string.Empty;
					// The model text is upper-cased with the current culture and must start with
					// "LPS". Any other answer fails the test even when the reply itself was valid.
					if (modelName.Length > 0 && modelName.ToUpper(CultureInfo.CurrentCulture).StartsWith("LPS", StringComparison.Ordinal))
					{
						try
						{
							// Outputs are switched off before the version is read. An
							// AnswerIncorrectException from either call fails the test but still
							// builds the message. Any other exception falls to the outer catch.
							base.SerialCommunication.SetOutputOff();
							softwareVersion = base.SerialCommunication.CheckVersion();
						}
						catch (AnswerIncorrectException)
						{
							controllerTestResult.TestResult = false;
						}
						controllerTestResult.TestMessage = string.Format(CultureInfo.InvariantCulture, "{0} {1}{2}", Telbetor.Devices.Properties.Resources.M_ConnectionSetWith, modelName, " " + softwareVersion);
					}
					else
					{
						controllerTestResult.TestResult = false;
					}
					// Success needs the earlier checks to have passed and a message to have been
					// built.
					controllerTestResult.TestResult = controllerTestResult.TestResult && controllerTestResult.TestMessage.Length > 0;
				}
			}
			catch (Exception ex)
			{
				controllerTestResult.TestMessage = "[" + base.Device.Name + "]" + ex.Message;
				controllerTestResult.TestResult = false;
			}
			// The port is closed on every path, successful or not, so a closed-controller test
			// leaves no port open.
			if (base.SerialPort.IsOpen)
			{
				base.SerialPort.Close();
			}
			base.SerialPort.SetBusyPortName(base.Device.Name, base.SerialPort.PortName, controllerTestResult.TestResult);
			return controllerTestResult;
		}

		/// <summary>
		/// Runs the test through BackgroundProcedureController and returns the result the delegate
		/// assigned.
		/// </summary>
		public ControllerTestResult TestClosedControllerInBackground()
		{
			ControllerTestResult result = new ControllerTestResult();
			base.BackgroundProcedureController.Run(delegate
			{
				result = TestClosedController();
				return null;
			}, Resources.M_TestingDeviceControllerSettings);
			return result;
		}

		public ControllerTestResult TestOpenedControllerInBackground()
		{
			ControllerTestResult result = new ControllerTestResult();
			base.BackgroundProcedureController.Run(delegate
			{
				result = TestOpenedController();
				return null;
			}, Resources.M_TestingDeviceControllerSettings);
			return result;
		}

		/// <summary>
		/// Securing the device zeroes both channels' setpoints and switches the outputs off.
		/// </summary>
		public void SecureDevice()
		{
			SetAllPowerSupplyOutputsOff();
		}
	}
}
