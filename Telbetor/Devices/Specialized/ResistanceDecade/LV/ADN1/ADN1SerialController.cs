/*
 * Drives an ADN1 resistance decade over a serial port by delegating each command to
 * ADN1SerialCommunication and adding device-level logic on top. The identification string feeds
 * two things: the connection tests, which look for "AutomaticDecade", and discovery, whose version
 * suffix gates commands that need firmware 1.08 or later. Auto-detection runs the closed-port test
 * on each serial port and changes ControllerSettings.PortName while it works. Memory reads and
 * writes back the serial number, the stored CRC and float access.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using Telbetor.ComponentModel;
using Telbetor.Devices.CrossDevice.Interfaces;
using Telbetor.Devices.Specialized.Properties;
using Telbetor.Security;
using Telbetor.Devices.Specialized.ResistanceDecade.LV.ADN1.Enums;
using Telbetor.Devices.Eeprom;
using Telbetor.IO.SerialCommunication;
using Telbetor.IO.SerialCommunication.Advanced;
using System.Runtime.Versioning;
using Telbetor.SF;

namespace Telbetor.Devices.Specialized.ResistanceDecade.LV.ADN1
{
	[ComponentDescription("CID_AutomaticDeacade1SerialController")]
	[ComponentDataStoragePlace("AutomaticDeacade\\AutomaticDeacade1")]
	[DeviceControllerOpenAccessTime(DeviceControllerOpenAccessTime.Time10)]
	public class ADN1SerialController : SerialPortDeviceController<ADN1SerialCommunication, ADN1FrameBuilder, SerialPortDeviceControllerSettings>, ILVResistanceDecadeFunctionality, ISettingsAutodetection, IControllerTestability, IDiscoverableDeviceController, IUncertaintyOfMeasurement, ISecureDevice, Telbetor.Devices.CrossDevice.Interfaces.IDecadeFunctionality
	{
		public CrcInfo CrcInfo => new CrcInfo(0, (ushort)829, (ushort)830);

		/// <summary>
		/// Computes a CRC-16 over the low byte of each word address from 0 up to CrcInfo.EndAddress
		/// - 1, most significant bit first, starting from 0 with polynomial 4129 (0x1021). It then
		/// stores the result at CrcInfo.Address and returns it in listCrc. Each byte costs one
		/// device round trip.
		/// </summary>
		public void UpdateCrc(out List<Tuple<CrcInfo, ushort>> listCrc)
		{
			int crc = 0;
			listCrc = new List<Tuple<CrcInfo, ushort>>();

			for (ushort i = 0; i < CrcInfo.EndAddress; i++)
			{
				MemoryReadUShort(i, out var memoryValue);
				// Only the low byte of each stored word enters the CRC.
				byte b = (byte)(memoryValue & 0xFF);

				for (int j = 0; j < 8; j++)
				{
					// Feedback is 1 when bit 15 of the register and bit 7 of the data byte differ.
					ushort feedbackBit = (ushort)((((32768 & crc) != 0) ^ ((128 & b) != 0)) ? 1u : 0u);
					crc <<= 1;
					// Multiplying by the feedback bit applies the polynomial only when that bit is
					// 1. Bits shifted above bit 15 of the int never matter: only bit 15 is tested
					// and the result is cast to ushort.
					crc ^= (ushort)(4129 * feedbackBit);
					b <<= 1;
				}
			}
			MemoryWriteUShort(CrcInfo.Address, (ushort)crc);

			listCrc.Add(new Tuple<CrcInfo, ushort>(CrcInfo, (ushort)crc));
		}

		/// <summary>
		/// Passes only if the identification string contains "AutomaticDecade". Another device
		/// gives a failed result with no message, and an exception becomes the message, prefixed
		/// with the device name.
		/// </summary>
		public new ControllerTestResult TestOpenedController()
		{
			ControllerTestResult controllerTestResult = new ControllerTestResult();
			try
			{
				string deviceName = base.SerialCommunication.GetDeviceName();
				if (deviceName.Contains("AutomaticDecade"))
				{
					controllerTestResult.TestResult = true;
					controllerTestResult.TestMessage = $"{Telbetor.Devices.Properties.Resources.M_ConnectionSetWith} {deviceName}";
				}
				else
				{
					controllerTestResult.TestResult = false;
				}
			}
			catch (Exception ex)
			{
				controllerTestResult.TestMessage = "[" + base.Device.Name + "]" + ex.Message;
				controllerTestResult.TestResult = false;
			}
			// Reports the outcome for this device and port to SetBusyPortName, whether or not the
			// test passed.
			base.SerialPort.SetBusyPortName(base.Device.Name, base.SerialPort.PortName, controllerTestResult.TestResult);

			return controllerTestResult;
		}

		/// <summary>
		/// Opens the port named in the settings, runs the opened test on it and closes the port
		/// afterwards whatever happened. If the port can't be initialised, the result is false with
		/// no message.
		/// </summary>
		public new ControllerTestResult TestClosedController()
		{
			ControllerTestResult controllerTestResult = new ControllerTestResult();
			try
			{
				base.SerialPort.PortName = base.ControllerSettings.PortName;
				controllerTestResult.TestResult = InitializeSerialPort();
				if (controllerTestResult.TestResult)
				{
					controllerTestResult = TestOpenedController();
				}
			}
			catch (Exception ex)
			{
				controllerTestResult.TestMessage = "[" + base.Device.Name + "]" + ex.Message;
				controllerTestResult.TestResult = false;
			}
			if (base.SerialPort.IsOpen)
			{
				base.SerialPort.Close();
			}
			return controllerTestResult;
		}

		public DeviceDiscoveryResult ObtainDeviceDiscoveryParameters()
		{
			DeviceDiscoveryResult deviceDiscoveryResult = new DeviceDiscoveryResult();
			try
			{
				// OperationResult is set true first so that any later exception flips it to false.
				deviceDiscoveryResult.OperationResult = true;
				deviceDiscoveryResult.DeviceName = base.SerialCommunication.GetDeviceName();
				deviceDiscoveryResult.SerialNumber = GetSerialNumber();
				// Splits the name at its first 'v' unless that is the first character:
				// "AutomaticDecade v1.08" gives version "1.08" and name "AutomaticDecade" with
				// spaces removed. With no 'v', the whole string stays the name and no version is
				// assigned.
				int versionIndex = deviceDiscoveryResult.DeviceName.IndexOf('v');
				if (versionIndex > 0)
				{
					deviceDiscoveryResult.SoftwareVersion = deviceDiscoveryResult.DeviceName.Substring(versionIndex + 1);
					deviceDiscoveryResult.DeviceName = deviceDiscoveryResult.DeviceName.Substring(0, versionIndex).Replace(" ", string.Empty);
				}
			}
			catch (Exception ex)
			{
				deviceDiscoveryResult.OperationResult = false;
				deviceDiscoveryResult.ErrorMessage = "[" + base.Device.Name + "]" + ex.Message;
				deviceDiscoveryResult.SerialNumber = string.Empty;
			}
			return deviceDiscoveryResult;
		}

		public void MemoryReadFloat(ushort memoryAddress, out float memoryValue)
		{
			float readValue = float.NaN;
			memoryValue = float.NaN;
			readValue = base.SerialCommunication.MemoryReadFloat(memoryAddress);
			memoryValue = readValue;
		}

		public void MemoryReadUShort(ushort memoryAddress, out ushort memoryValue)
		{
			memoryValue = base.SerialCommunication.MemoryReadUShort(memoryAddress);
		}

		public void MemoryWriteFloat(ushort memoryAddress, float memoryValue)
		{
			base.SerialCommunication.MemoryWriteFloat(memoryAddress, memoryValue);
		}

		public void MemoryWriteUShort(ushort memoryAddress, ushort memoryValue)
		{
			base.SerialCommunication.MemoryWriteUShort(memoryAddress, memoryValue);
		}

		public void SetResistance(ref double resistance, ref double imax, ResistorType resistorType)
		{
			// Power resistors are selected with settings byte 16 and any other type with 0; NaN is
			// sent as the maximum error.
			byte exchangeSettings = resistorType == ResistorType.Power ? (byte)16 : (byte)0;
			base.SerialCommunication.SetResistance(ref resistance, ref imax, float.NaN, exchangeSettings);
		}
		 
		public void SetResistance(ref double resistance, ref double imax, WireType wireType)
		{
			// Goes through the precision-resistor path of the two-argument overload.
			SetResistance(ref resistance, ref imax);
		}

		public void UnsetResistance()
		{
			base.SerialCommunication.ClearAll();
		}

		public void SetPrecisionResistors(Decades decade, PrecisionResistors resistor)
		{
			base.SerialCommunication.SetPrecisionResistors(decade, resistor);
		}

		public void SetPowerResistors(PowerResistors resistor)
		{
			// The version check runs a full discovery before the command, adding several round
			// trips.
			CheckSoftwareVersion1_08();
			base.SerialCommunication.SetPowerResistors(resistor);
		}

		public void ClearCrcFlagInMemory()
		{
			CheckSoftwareVersion1_08();
			base.SerialCommunication.ClearCrcFlagInMemory();
		}

		/// <summary>
		/// Closes the port, then tries serial ports with TestClosedController until one identifies
		/// as the decade. Ports are sorted by key: the configured port first (0), then the rest
		/// (1), then ports listed as busy (2), excluding the configured one and the one recorded
		/// for this device. OrderBy keeps the original order within a key. With 4 ports, progress
		/// runs 25, 50, 75, 100; with none, the loop never runs and the result is false.
		/// </summary>
		public bool AutoDetectSettings(BackgroundWorker worker)
		{
			bool operationCompleted = true;
			if (base.SerialPort.IsOpen)
			{
				operationCompleted = base.SerialPort.Close();
			}
			// step starts at 1 so that the last port reports 100% progress.
			int step = 1;
			int count = SerialPortHelpers.GetPortNames().Count();
			if (operationCompleted)
			{
				string currentPortName = base.ControllerSettings.PortName;
				string occupiedPortName = base.SerialPort.GetBusyPortsName(base.Device.Name);

				List<string> busyPortNames = base.SerialPort.GetBusyPortsNames().Where((string port) => port != currentPortName && port != occupiedPortName).ToList();

				operationCompleted = false;

				foreach (string item in SerialPortHelpers.GetPortNames().OrderBy((string x) => x == currentPortName ? 0 : busyPortNames.Contains(x) ? 2 : 1))
				{
					if (!worker.CancellationPending)
					{
						worker.ReportProgress(step * 100 / count, item + ", [" + step + "/" + count + "]");
						step++;
						try
						{
							base.ControllerSettings.PortName = item;
							// A port whose test throws is skipped and the next port is tried.
							operationCompleted = TestClosedController().TestResult;
							if (operationCompleted)
							{
								break;
							}
						}
						catch
						{
						}
						continue;
					}
					// Reached only on cancellation, which ends the search as a failure.
					operationCompleted = false;
					break;
				}
				if (operationCompleted)
				{
					// On success the working port, left in SerialPort.PortName by the test, is
					// saved; otherwise the original port is restored.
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
		/// Loads the port's current properties and applies 115200 baud, 8 data bits, no parity, two
		/// stop bits, no flow control, RTS off and DTR on. It then purges the port and writes
		/// everything back. Returns false if the properties can't be read, but throws if they can't
		/// be written.
		/// </summary>
		public override bool ConfigureSerialPortInitialParameters()
		{
			if (!base.SerialPort.ImportPortProperties())
			{
				return false;
			}
			DeviceControlBlock dcb = base.SerialPort.DeviceControlBlock;
			CommunicationTimeouts communicationTimeouts = base.SerialPort.Timeouts;
			dcb.BaudRate = Baudrate.Bauds115200;
			dcb.Parity = Parity.None;
			dcb.StopBits = StopBits.TwoStopBits;
			dcb.ByteSize = 8;
			dcb.EofCharacter = 200;
			dcb.OutXCtsFlow = false;
			dcb.OutXDsrFlow = false;
			dcb.InX = false;
			dcb.OutX = false;
			dcb.RtsControl = RtsControl.Disable;
			dcb.DtrControl = DtrControl.Enable;
			communicationTimeouts.ReadIntervalTimeout = 50u;
			communicationTimeouts.ReadTotalTimeoutConstant = 2000u;
			communicationTimeouts.ReadTotalTimeoutMultiplier = 1u;
			communicationTimeouts.WriteTotalTimeoutConstant = 100u;
			communicationTimeouts.WriteTotalTimeoutMultiplier = 0u;
			base.SerialPort.Purge(true, true, true, true);
			base.SerialPort.SetDeviceControlBlock(dcb);
			base.SerialPort.SetTimeouts(communicationTimeouts, base.SerialPort.Delays);
			if (!base.SerialPort.SetPortProperties())
			{
				throw new InvalidPortSettingsException();
			}
			return true;
		}

		/// <summary>
		/// Only resistance is handled. Values below 111111.1 get error = 0.05 % of the value +
		/// 0.002 and zero resolution; for example, 1000 gives 0.5 + 0.002 = 0.502, SigmaWw = 0.502
		/// / √3 ≈ 0.290 and SigmaWx = 0. A value at or above 111111.1 matches no entry, so First
		/// throws InvalidOperationException.
		/// </summary>
		public Telbetor.Devices.Measurements.UncertaintyOfMeasurementResult Uncertainty(double measurmentValue, Telbetor.Devices.Measurments.Enums.MeasurementFunction measurementFunction)
		{
			Telbetor.Devices.Measurements.UncertaintyOfMeasurementResult uncertaintyOfMeasurementResult = new Telbetor.Devices.Measurements.UncertaintyOfMeasurementResult();
			double error = double.NaN;
			double resolution = double.NaN;
			if (measurementFunction == Telbetor.Devices.Measurments.Enums.MeasurementFunction.MeasurementResistance)
			{
				new Dictionary<Func<double, bool>, Action>
				{
					{
						(double x) => x < 111111.1,
						delegate
						{
							error = measurmentValue * 0.05 / 100.0 + 0.002;
							resolution = 0.0;
						}
					}
				}.First((KeyValuePair<Func<double, bool>, Action> sw) => sw.Key(measurmentValue)).Value();
			}
			else
			{
				throw new NotImplementedException();
			}
			uncertaintyOfMeasurementResult.SigmaWw = error / Math.Sqrt(3.0);
			uncertaintyOfMeasurementResult.SigmaWx = resolution / (2.0 * Math.Sqrt(3.0));
			uncertaintyOfMeasurementResult.ResolutionOnRange = resolution;
			uncertaintyOfMeasurementResult.IntrinsicError = error;
			return uncertaintyOfMeasurementResult;
		}

		/// <summary>
		/// The delegate stores its result in the captured variable; if it never runs, the fresh
		/// empty result is returned.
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

		public DeviceDiscoveryResult ObtainDeviceDiscoveryParametersInBackground()
		{
			DeviceDiscoveryResult result = new DeviceDiscoveryResult();
			base.BackgroundProcedureController.Run(delegate
			{
				result = ObtainDeviceDiscoveryParameters();
				return null;
			}, Resources.M_GettingDeviceAdditionalInformations);
			return result;
		}

		public string ObtainDeviceName()
		{
			return base.SerialCommunication.GetDeviceName();
		}

		/// <summary>
		/// Reads the words at addresses 0, 2 and 4, writes them little-endian into six bytes and
		/// decodes them as ASCII. Any non-alphanumeric character or any read failure yields an
		/// empty string instead of an exception.
		/// </summary>
		private string GetSerialNumber()
		{
			try
			{
				MemoryStream memoryStream = new MemoryStream();
				BinaryReader binaryReader = new BinaryReader(memoryStream);
				BinaryWriter binaryWriter = new BinaryWriter(memoryStream);
				string result = string.Empty;
				for (int wordAddress = 0; wordAddress < 6; wordAddress += 2)
				{
					MemoryReadUShort((ushort)wordAddress, out var memoryValue);
					binaryWriter.Write(memoryValue);
				}
				memoryStream.Position = 0L;
				result = Encoding.ASCII.GetString(binaryReader.ReadBytes(6));
				char[] serialCharacters = result.ToCharArray();
				for (int i = 0; i < serialCharacters.Length; i++)
				{
					if (!char.IsLetterOrDigit(serialCharacters[i]))
					{
						throw new ArgumentOutOfRangeException();
					}
				}
				return result;
			}
			catch (Exception)
			{
				return string.Empty;
			}
		}

		/// <summary>
		/// Runs a full discovery and parses the first four characters of the version with en-US
		/// rules, so "1.08" becomes 1.08m; a shorter version throws.
		/// </summary>
		private decimal GetSoftwareVersionNumeric()
		{
			DeviceDiscoveryResult deviceDiscoveryResult = ObtainDeviceDiscoveryParameters();
			if (deviceDiscoveryResult.SoftwareVersion.Length < 4)
			{
				throw new Exception("Nie można odczytać wersji oprogramowania");
			}
			return Convert.ToDecimal(deviceDiscoveryResult.SoftwareVersion.Substring(0, 4), new CultureInfo("en-US"));
		}

		private void CheckSoftwareVersion1_08()
		{
			// For example, version "1.07" gives 1.07 < 1.08, so the command is refused.
			if (GetSoftwareVersionNumeric() < 1.08m)
			{
				throw new NotImplementedException("Rozkaz obsługiwany od wersji oprogramowania ADN-1 >= 1.08");
			}
		}

		public void SecureDevice()
		{
			UnsetResistance();
		}

		public void DisconnectAllResistors()
		{
			UnsetResistance();
		}

		public void SetResistor(int resistor, out double resistance, out double maxCurrent)
		{
			// The int is cast straight to PowerResistors; both outputs are NaN because this
			// command returns no values.
			SetPowerResistors((PowerResistors)resistor);
			resistance = double.NaN;
			maxCurrent = double.NaN;
		}

		public void SetResistance(ref double resistance, ref double maxCurrent)
		{
			SetResistance(ref resistance, ref maxCurrent, ResistorType.Precision);
		}

		public void SetResistance(ref double resistance, ref double maxCurrent, string resistanceType)
		{
			// Every string maps to precision resistors.
			SetResistance(ref resistance, ref maxCurrent, ResistorType.Precision);
		}

		public double GetMinimalResistance()
		{
			return 0.0;
		}

		public double GetMaximalResistance()
		{
			return 100000.0;
		}
	}
}
