/*
 * Serial controller for the measuring board. It sets the line parameters the board needs and
 * checks that the opened port answers with a matching device name. It exposes the upgrade and mode
 * commands by delegating each to the board's serial communication object. TestOpenedController
 * also records its outcome on the port through SetBusyPortName.
 */
using System;
using System.Globalization;
using Telbetor.Devices.Properties;
using Telbetor.Devices.CrossDevice.Enums;
using Telbetor.Devices.Eeprom;
using Telbetor.IO.SerialCommunication;
using Telbetor.IO.SerialCommunication.Advanced;

namespace Telbetor.Devices.Products.Communication.Eeprom.Families.MICRSX.MeasBoard
{
	public class MICRSXMeasBoardSerialController<TSerialPortCommunication, TFrameBuilder> :
		MIC2501.MIC2501SerialController<TSerialPortCommunication, TFrameBuilder>
		where TSerialPortCommunication : MICRSXMeasBoardSerialPortCommunication<TFrameBuilder>, new()
		where TFrameBuilder : MICRSXFrameBuilder, new()
	{
		public override bool ConfigureSerialPortInitialParameters()
		{
			// Current port settings are loaded first, so fields not set below keep their imported
			// values.
			if (!SerialPort.ImportPortProperties()) return false;

			var deviceControlBlock = SerialPort.DeviceControlBlock;
			var timeouts = SerialPort.Timeouts;
			var delays = SerialPort.Delays;

			// 19200 baud, 8 data bits, even parity and one stop bit, with RTS on, DTR off and no
			// flow control.
			deviceControlBlock.BaudRate = Baudrate.Bauds19200;
			deviceControlBlock.Parity = Parity.Even;
			deviceControlBlock.StopBits = StopBits.OneStopBit;
			deviceControlBlock.ByteSize = 8;
			deviceControlBlock.EofCharacter = 0xC8;
			deviceControlBlock.RtsControl = RtsControl.Enable;
			deviceControlBlock.DtrControl = DtrControl.Disable;
			deviceControlBlock.OutXCtsFlow = false;
			deviceControlBlock.OutXDsrFlow = false;
			deviceControlBlock.InX = false;
			deviceControlBlock.OutX = false;

			timeouts.ReadIntervalTimeout = 0;
			// Total read timeout is 5000 plus 1 per byte; writes allow 10 plus 1 per byte.
			timeouts.ReadTotalTimeoutConstant = 5000;
			timeouts.ReadTotalTimeoutMultiplier = 1;
			timeouts.WriteTotalTimeoutConstant = 10;
			timeouts.WriteTotalTimeoutMultiplier = 1;

			delays.DelayMsBeforeSerialPortWrite = 150;

			SerialPort.SetDeviceControlBlock(deviceControlBlock);
			SerialPort.SetTimeouts(timeouts, delays);

			// Buffers are purged before the settings are committed, so stale bytes are not read as
			// a reply.
			SerialPort.Purge(true, true, true, true);

			if (!SerialPort.SetPortProperties()) throw new InvalidPortSettingsException();

			return true;
		}

		public override ControllerTestResult TestOpenedController()
		{
			var result = new ControllerTestResult();
			try
			{
				var name = Device.Name;
				name = name.Replace("-", string.Empty);
				var deviceName = SerialCommunication.ObtainDeviceName();
				// Hyphens are removed on both sides before a substring match, so a device named
				// "MIC-RSX" matches a reply containing "MICRSX". With no match, the result is left
				// as constructed and no message is set here.
				if (deviceName.Length > 0 && deviceName.Replace("-", string.Empty).Contains(name))
				{
					result.TestMessage = string.Format(CultureInfo.InvariantCulture, "{0} {1}", Resources.M_ConnectionSetWith, deviceName);
					result.TestResult = true;
				}
			}
			catch (Exception ex)
			{
				result.TestMessage = ex.Message;
				result.TestResult = false;
			}

			// Runs whether the test passed, failed or threw, passing the outcome along.
			SerialPort.SetBusyPortName(Device.Name, SerialPort.PortName, result.TestResult);
			return result;
		}

		public string ObtainDeviceType()
		{
			return SerialCommunication.ObtainDeviceType();
		}

		public void UpgradeEraseMemoryEnterCalibrationMode()
		{
			SerialCommunication.UpgradeEraseMemoryEnterCalibrationMode();
		}

		public void UpgradeSendPage(ushort pageNumber, byte[] quarterPage)
		{
			SerialCommunication.UpgradeSendPage(pageNumber, quarterPage);
		}

		public void UpgradeSendCrcAndComplete(ushort crc)
		{
			SerialCommunication.UpgradeSendCrcAndComplete(crc);
		}

		public void EnterLegacyCommunicationMode()
		{
			SerialCommunication.EnterLegacyCommunicationMode();
		}
	}
}
