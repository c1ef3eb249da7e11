/*
 * Builds a single command frame: the letters 'd' and 'c', the current low byte first, then
 * correction, signal and generateTime, padded with zeros and passed through
 * StandardCrcHelper.AppendCrc.
 */
using Telbetor.Devices.Eeprom;
using Telbetor.Security;
using System.IO;

namespace Telbetor.Devices.Products.Communication.Eeprom.Families.MPI505;

public class MPI505FrameBuilder : EepromDeviceFrameBuilder
{
	internal byte[] CreateGenerateTestRcdCurrentFrame(ushort current, byte signal, byte correction, ushort generateTime)
	{
		MemoryStream stream = new MemoryStream();
		BinaryReader reader = new BinaryReader(stream);
		BinaryWriter writer = new BinaryWriter(stream);
		writer.Write(current);
		stream.Position = 0L;
        // Only the low byte of generateTime goes into the frame, so 300 is sent as 44.
        return StandardCrcHelper.AppendCrc((byte[])
        [
            (byte)'d',
            (byte)'c',
            reader.ReadByte(),
            reader.ReadByte(),
            correction,
            signal,
            (byte)generateTime,
            0x00,
            0x00
        ]);
	}
}
