/*
 * Drives a PAT805 meter over a serial port: it sets the port up, then wraps the lower-level
 * SerialCommunication commands for configuration pages, the clock, measurement and memory. The
 * serial number and PCB version live in the first 26 bytes of configuration page 3. The reads and
 * writes copy that block into a MemoryStream and share one BinaryReader and BinaryWriter on it, so
 * each step sets Position first.
 */
using System;
using System.IO;
using System.Text;
using System.Threading;
using Telbetor.IO.SerialCommunication;
using Telbetor.IO.SerialCommunication.Advanced;
using Telbetor.Security;

namespace Telbetor.Devices.Products.Communication.Eeprom.Families.PAT.PAT8XX.PAT805
{
	public abstract class PAT805SerialController<TSerialPortCommunication, TFrameBuilder> : PATSerialController<TSerialPortCommunication, TFrameBuilder>
		where TSerialPortCommunication : PAT805SerialPortCommunication<TFrameBuilder>, new()
		where TFrameBuilder : PAT805FrameBuilder, new()
	{
		public override bool ConfigureSerialPortInitialParameters()
		{
			// Settings are copied from the port, changed and written back, so any field not set
			// here keeps the value just imported; if the import fails, nothing is changed and
			// false is returned.
			if (!SerialPort.ImportPortProperties())
				return false;

			DeviceControlBlock deviceControlBlock = SerialPort.DeviceControlBlock;
			CommunicationTimeouts communicationTimeouts = SerialPort.Timeouts;
			deviceControlBlock.BaudRate = Baudrate.Bauds256000;
			deviceControlBlock.Parity = Parity.NoParity;
			deviceControlBlock.StopBits = StopBits.OneStopBit;
			deviceControlBlock.ByteSize = 8;
			deviceControlBlock.EofCharacter = 0xC8;
			deviceControlBlock.OutXCtsFlow = false;
			deviceControlBlock.OutXDsrFlow = false;
			deviceControlBlock.InX = false;
			deviceControlBlock.OutX = false;
			// These follow the COMMTIMEOUTS rule of a constant plus a per-byte multiplier: a
			// 258-byte read gets 15000 + 258 = 15258 ms in total, with at most 20 ms between
			// bytes.
			communicationTimeouts.ReadIntervalTimeout = 20;
			communicationTimeouts.ReadTotalTimeoutConstant = 15000;
			communicationTimeouts.ReadTotalTimeoutMultiplier = 1;
			communicationTimeouts.WriteTotalTimeoutConstant = 30;
			communicationTimeouts.WriteTotalTimeoutMultiplier = 2;

			SerialPort.SetDeviceControlBlock(deviceControlBlock);
			SerialPort.SetTimeouts(communicationTimeouts, SerialPort.Delays);
			SerialPort.Purge(true, true, true, true);

			/* Aplikacja potraktuje nieustawienie ustawień portu jako wyjątek. */
			if (false == SerialPort.SetPortProperties())
				throw new InvalidPortSettingsException();

			return true;
		}

        public override string ObtainSerialNumber()
        {
            var memoryStream = new MemoryStream();
            var bw = new BinaryWriter(memoryStream);
            var br = new BinaryReader(memoryStream);
            var serialNumber = string.Empty;

			try
			{
				// If the read fails, ReadConfiguration returns an empty array, ReadBytes(6) then
				// yields no bytes, and GetString with a count of 6 throws, which the catch turns
				// into an empty string.
				bw.Write(ReadConfiguration(0x03, 26));
				memoryStream.Position = 0;
				var serialBytes = br.ReadBytes(6);
				serialNumber = Encoding.ASCII.GetString(serialBytes, 0, 6);
			}
			catch (Exception)
			{
				return string.Empty;
			}

            return serialNumber;
        }

        public override void SetSerialNumber(string serialNumber)
        {
            var memoryStream = new MemoryStream();
            var bw = new BinaryWriter(memoryStream);
            var br = new BinaryReader(memoryStream);

            // Unlike ObtainSerialNumber, nothing is caught here, so failures in the read, in the
            // writes or from a short block reach the caller.
            bw.Write(ReadConfiguration(0x03, 26));
            memoryStream.Position = 0;
            // The serial number overwrites the block from offset 0 and leaves the stream just
            // after it, so the next ReadByte reads the byte that follows. For a six-character
            // number that is offset 6, which ObtainVersionPCB reads; a zero there becomes 0x02,
            // which ObtainVersionPCB reports as version 2 either way.
            bw.Write(Encoding.ASCII.GetBytes(serialNumber));
            if (br.ReadByte() == 0)
            {
                memoryStream.Position = 6;
                bw.Write((byte)0x02);
            }
            memoryStream.Position = 0;
            var writeBuffer = br.ReadBytes(26);
            // The whole 26-byte block goes through AppendCrc and is written back over the stream
            // before single bytes are sent from it.
            StandardCrcHelper.AppendCrc(writeBuffer);
            memoryStream.Position = 0;
            bw.Write(writeBuffer, 0, 26);
            memoryStream.Position = 0;
            Thread.Sleep(100);
            // Only offsets 0 to 7, and then 24 and 25, are sent, each by its own
            // WriteConfiguration call with 100 ms pauses; the device keeps its other bytes of the
            // page.
            for (ushort i = 0; i < 8; i++)
            {
                WriteConfiguration(0x3, i, br.ReadByte());
                Thread.Sleep(100);
            }
            memoryStream.Position = 24;
            WriteConfiguration(0x3, 24, br.ReadByte());
            WriteConfiguration(0x3, 25, br.ReadByte());
        }

        public byte[] ReadConfiguration(ushort page, ushort numberOfBytesToRead)
        {
            // Any failure is swallowed and returned as an empty array, so callers must check the
            // length rather than catch an exception.
            try
            {
                return SerialCommunication.ReadConfiguration(page, numberOfBytesToRead);
            }
            catch (Exception)
            {
                return new byte[]{};
            }
        }

        public void WriteConfiguration(ushort page, ushort address, byte data)
        {
            SerialCommunication.WriteConfiguration(page, address, data);
        }

		public void SetRtc(int year, byte month, byte Day, byte hour, byte minute, byte second)
		{
			// The device counts years from 1980, so 2024 becomes 44; the byte cast wraps without
			// error for years outside 1980 to 2235.
			var yearRaw = (byte)(year - 1980);
			SerialCommunication.SetRtc(yearRaw, month, Day, hour, minute, second);
		}

		public void Measure(out float value, byte NumberParameters, byte NumberOfPeriods)
		{
			value = float.NaN;
			SerialCommunication.Measure(out value, NumberParameters, NumberOfPeriods);
		}

		public void MeterConfiguration()
		{
			SerialCommunication.MeterConfiguration();
		}

		public void SetDefaultConfiguration(byte[] defaultSettings)
		{
			SerialCommunication.SetDefaultConfiguration(defaultSettings);
		}

		public void MemoryWritePage(ushort MemoryPageAddress, byte[] MemoryPageValue)
		{
			SerialCommunication.MemoryWritePage(MemoryPageAddress, MemoryPageValue);
		}

		public virtual byte ObtainVersionPCB()
		{
			var memoryStream = new MemoryStream();
			var bw = new BinaryWriter(memoryStream);
			var br = new BinaryReader(memoryStream);
			// Offset 6 of page 3: 0x00 and 0x02 both mean version 2, 0x03 and 0x04 pass through,
			// and any other value gives 0xFF. After a failed read the stream is empty, so ReadByte
			// throws EndOfStreamException instead of returning 0xFF.
			byte version = 0xFF;
			bw.Write(ReadConfiguration(0x03, 26));
			memoryStream.Position = 6;
			switch (br.ReadByte())
			{
				case 0x00:
				case 0x02:
					version = 0x02;
					break;

				case 0x03:
					version = 0x03;
					break;

				case 0x04:
				  version = 0x04;
				  break;

			  default:
					version = 0xFF;
					break;
			}
			return version;
		}
	}
}
