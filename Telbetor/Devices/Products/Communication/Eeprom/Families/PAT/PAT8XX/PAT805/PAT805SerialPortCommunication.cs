/*
 * Implements PAT805 commands on top of PATSerialPortCommunication. Each method builds a frame with
 * FrameBuilder and sends it through CommunicateWithCrcConfirmation with a command-specific number:
 * 6 for measure, 258 for a configuration read and 3 for the rest. Measure and ReadConfiguration
 * then parse data from the start of SerialPort's input buffer, while the other commands call
 * CheckConfirmation.
 */
using System;
using System.IO;

namespace Telbetor.Devices.Products.Communication.Eeprom.Families.PAT.PAT8XX.PAT805
{
	public class PAT805SerialPortCommunication<TFrameBuilder> : PATSerialPortCommunication<TFrameBuilder>
		where TFrameBuilder : PAT805FrameBuilder, new()
	{
		internal void Measure(out float value, byte NumberParameters, byte NumberOfPeriods)
		{
			value = float.NaN;
			CommunicateWithCrcConfirmation(FrameBuilder.CreateMeasureFrame(NumberParameters, NumberOfPeriods), 6);
			var memoryStream = new MemoryStream();
			var binaryWriter = new BinaryWriter(memoryStream);
			var binaryReader = new BinaryReader(memoryStream);
			binaryWriter.Write(SerialPort.GetInputBuffer(), 0, 4);
			memoryStream.Position = 0;
			// ReadSingle reads the first four buffered bytes as a little-endian IEEE 754
			// single-precision float.
			value = binaryReader.ReadSingle();
        }

        internal void WriteConfiguration(ushort page, ushort address, byte data)
		{
			CommunicateWithCrcConfirmation(FrameBuilder.CreateWriteConfigurationFrame(page, address, data), 3);
			CheckConfirmation();
		}

		internal byte[] ReadConfiguration(ushort page, ushort numberOfBytesToRead)
		{
			// Only the page goes into the frame and 258 is passed whatever the count;
			// numberOfBytesToRead just trims what is copied, and a count larger than the input
			// buffer makes BinaryWriter.Write throw.
			CommunicateWithCrcConfirmation(FrameBuilder.CreateReadConfigurationFrame(page), 258);

			var memoryStream = new MemoryStream();
			var binaryWriter = new BinaryWriter(memoryStream);
			var binaryReader = new BinaryReader(memoryStream);

			binaryWriter.Write(SerialPort.GetInputBuffer(), 0, numberOfBytesToRead);
			memoryStream.Position = 0;

			return binaryReader.ReadBytes(numberOfBytesToRead);
		}

		internal void SetRtc(byte year, byte month, byte Day, byte hour, byte minute, byte second)
		{
			CommunicateWithCrcConfirmation(FrameBuilder.CreateSetRTCFrame(year, month, Day, hour, minute, second), 3);
			CheckConfirmation();
		}

		internal void MeterConfiguration()
		{
			CommunicateWithCrcConfirmation(FrameBuilder.CreateMeterCofigurationFrame(), 3);
			CheckConfirmation();
		}

		internal void SetDefaultConfiguration(byte[] defaultSettings)
		{
			CommunicateWithCrcConfirmation(FrameBuilder.CreateSetDefaultConfigurationFrame(defaultSettings), 3);
			CheckConfirmation();
		}
        internal void MemoryWritePage(ushort MemoryPageAddress, byte[] MemoryPageValue)
        {
            // A page write must carry exactly 256 bytes; any other length throws ArgumentException
            // before a frame is built or sent.
            if (MemoryPageValue.Length != 256)
                throw new ArgumentException();
            CommunicateWithCrcConfirmation(FrameBuilder.CreateMemoryWritePageFrame(MemoryPageAddress, MemoryPageValue), 3);
            CheckConfirmation();
        }

		protected override int ObtaintDeviceNameReceiveLength => 18;
	}
}
