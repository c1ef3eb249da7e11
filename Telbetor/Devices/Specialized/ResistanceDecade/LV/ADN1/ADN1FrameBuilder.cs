/*
 * Builds the byte frames sent to the ADN1 decade. Each frame is laid out as
 * [length][command][parameters][two CRC bytes]. The length byte counts the command and parameter
 * bytes, so it equals the frame size minus three. The last two bytes are left zero for
 * StandardCrcHelper.AppendCrc to fill. Multi-byte parameters go through BinaryWriter, so ushorts
 * and floats are sent little-endian.
 */
using System.IO;
using Telbetor.Devices.Communication;
using Telbetor.Security;
using Telbetor.Devices.Specialized.ResistanceDecade.LV.ADN1.Enums;
using Telbetor.Utilities;

namespace Telbetor.Devices.Specialized.ResistanceDecade.LV.ADN1
{
	public class ADN1FrameBuilder : DeviceCommunicationFrameBuilder
	{
		internal byte[] CreateIdentificationFrame()
		{
			byte[] frame = new byte[4]
			{
				1,
				86,
				0,
				0
			};
			// Recomputing the length byte from the array size keeps it right if bytes are added;
			// here 4 - 3 = 1, just the command byte.
			frame[0] = (byte)(frame.Length - 3);
			return StandardCrcHelper.AppendCrc(frame);
		}

		internal byte[] CreateClearAllFrame()
		{
			byte[] frame = new byte[4]
			{
				1,
				67,
				0,
				0
			};
			frame[0] = (byte)(frame.Length - 3);
			return StandardCrcHelper.AppendCrc(frame);
		}

		internal byte[] CreateMemoryReadFrame(ushort memoryAddress)
		{
			MemoryStream memoryStream = new MemoryStream();
			BinaryWriter binaryWriter = new BinaryWriter(memoryStream);
			BinaryReader binaryReader = new BinaryReader(memoryStream);
			// Length byte 3 covers the command plus the two-byte address, so the finished frame is
			// 1 + 3 + 2 = 6 bytes.
			binaryWriter.Write((byte)3);
			binaryWriter.Write((byte)111);
			binaryWriter.Write(memoryAddress);
			// Rewinding lets the reader copy the written bytes from the start of the stream.
			memoryStream.Position = 0L;
			// The frame is two bytes longer than the payload so AppendCrc has room for the CRC at
			// the end.
			byte[] frame = new byte[memoryStream.Length + 2];
			// Copies only the payload, so the last two array elements stay zero for the CRC.
			for (int i = 0; i < memoryStream.Length; i++)
			{
				frame[i] = binaryReader.ReadByte();
			}

			return StandardCrcHelper.AppendCrc(frame);
		}

		internal byte[] CreateMemoryWriteUShortFrame(ushort memoryAddress, ushort memoryValue)
		{
			MemoryStream memoryStream = new MemoryStream();
			BinaryWriter binaryWriter = new BinaryWriter(memoryStream);
			BinaryReader binaryReader = new BinaryReader(memoryStream);
			// Length 5 = command + address (2) + value (2), giving an 8-byte frame.
			binaryWriter.Write((byte)5);
			binaryWriter.Write((byte)122);
			binaryWriter.Write(memoryAddress);
			binaryWriter.Write(memoryValue);
			memoryStream.Position = 0L;
			byte[] frame = new byte[memoryStream.Length + 2];
			for (int i = 0; i < memoryStream.Length; i++)
			{
				frame[i] = binaryReader.ReadByte();
			}

			return StandardCrcHelper.AppendCrc(frame);
		}

		internal byte[] CreateSetResistanceFrame(float resistance, float imax, float maxError, byte settings)
		{
			MemoryStream memoryStream = new MemoryStream();
			BinaryWriter binaryWriter = new BinaryWriter(memoryStream);
			BinaryReader binaryReader = new BinaryReader(memoryStream);
			// Length 14 = command + three 4-byte floats + the settings byte, giving a 17-byte
			// frame.
			binaryWriter.Write((byte)14);
			binaryWriter.Write((byte)82);
			binaryWriter.Write(resistance);
			binaryWriter.Write(imax);
			binaryWriter.Write(maxError);
			binaryWriter.Write(settings);
			memoryStream.Position = 0L;
			byte[] frame = new byte[memoryStream.Length + 2];
			for (int i = 0; i < memoryStream.Length; i++)
			{
				frame[i] = binaryReader.ReadByte();
			}

			return StandardCrcHelper.AppendCrc(frame);
		}

		internal byte[] CreateSetPrecisionResistorsFrame(Decades decade, PrecisionResistors resistor)
		{
			MemoryStream memoryStream = new MemoryStream();
			BinaryWriter binaryWriter = new BinaryWriter(memoryStream);
			BinaryReader binaryReader = new BinaryReader(memoryStream);
			binaryWriter.Write((byte)4);
			binaryWriter.Write((byte)83);
			binaryWriter.Write((byte)decade);
			binaryWriter.Write((byte)resistor);
			// The resistor value goes out as two bytes, low byte first. The length 4 covers the
			// command, the decade and these two bytes.
			binaryWriter.Write((byte)((ushort)resistor >> 8));
			memoryStream.Position = 0L;
			byte[] frame = new byte[memoryStream.Length + 2];
			for (int i = 0; i < memoryStream.Length; i++)
			{
				frame[i] = binaryReader.ReadByte();
			}

			return StandardCrcHelper.AppendCrc(frame);
		}

		internal byte[] CreateSetPowerResistorsFrame(PowerResistors resistor)
		{
			byte[] frame = new byte[5]
			{
				2,
				80,
				(byte)resistor,
				0,
				0
			};
			// Length becomes 5 - 3 = 2: the command byte and the single resistor byte.
			frame[0] = (byte)(frame.Length - 3);
			return StandardCrcHelper.AppendCrc(frame);
		}

		internal byte[] CreateClearCrcFlagInMemoryFrame()
		{
			byte[] frame = new byte[4]
			{
				1,
				109,
				0,
				0
			};
			frame[0] = (byte)(frame.Length - 3);
			return StandardCrcHelper.AppendCrc(frame);
		}
	}
}
