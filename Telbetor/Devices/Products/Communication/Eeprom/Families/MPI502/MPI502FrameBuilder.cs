/*
 * Builds command frames for one instrument family. Each method lays out one ASCII command letter,
 * its parameter bytes and zero filler, then passes the array to StandardCrcHelper.AppendCrc and
 * returns the result. Multi-byte parameters go through a BinaryWriter and are read back one byte
 * at a time, so they appear low byte first. The methods share no state and can be called in any
 * order.
 */
using Telbetor.Devices.Eeprom;
using Telbetor.Security;
using System.IO;

namespace Telbetor.Devices.Products.Communication.Eeprom.Families.MPI502;

public class MPI502FrameBuilder : EepromDeviceFrameBuilder
{
	internal byte[] CreateRelayOffFrame()
	{
        return StandardCrcHelper.AppendCrc((byte[])
        [
            (byte)'g',
            0x00,
            0x00
        ]);
    }

    internal byte[] CreateMeasurePreVoltageFrame(byte channel)
    {
        return StandardCrcHelper.AppendCrc((byte[])
        [
            (byte)'A',
            channel,
            0x00,
            0x00
        ]);
    }

    internal byte[] CreateMeasureLoopVoltageFrame(ushort channel)
    {
        MemoryStream stream = new MemoryStream();
        BinaryReader reader = new BinaryReader(stream);
        BinaryWriter writer = new BinaryWriter(stream);
        // BinaryWriter stores the ushort low byte first, so channel 0x0102 yields 0x02 then 0x01
        // after the 'r'.
        writer.Write(channel);
        stream.Position = 0L;
        return StandardCrcHelper.AppendCrc((byte[])
        [
            (byte)'r',
            reader.ReadByte(),
            reader.ReadByte(),
            0x00,
            0x00,
            0x00
        ]);
    }

    internal byte[] CreateGenerateRcdCurrentFrame(byte current)
	{
        return StandardCrcHelper.AppendCrc((byte[])
        [
            (byte)'K',
            current,
            0x00,
            0x00,
            0x00,
            0x00
        ]); 
	}

    /// <summary>
    /// Uses the same 'K' letter as CreateGenerateRcdCurrentFrame, but the second byte is fixed at
    /// 0x40 and the current follows as two bytes, low byte first; for example, 500 becomes 0xF4,
    /// 0x01.
    /// </summary>
    internal byte[] CreateGenerateTestRcdCurrentFrame(ushort current)
    {
        MemoryStream stream = new MemoryStream();
        BinaryReader reader = new BinaryReader(stream);
        BinaryWriter writer = new BinaryWriter(stream);
        writer.Write(current);
        stream.Position = 0L;
        return StandardCrcHelper.AppendCrc((byte[])
        [
            (byte)'K',
            0x40,
            reader.ReadByte(),
            reader.ReadByte(),
            0x00,
            0x00
        ]);
    }

    internal byte[] CreateRCDREMeasureFrame(byte channel)
    {
        return StandardCrcHelper.AppendCrc((byte[])
        [
            (byte)'U',
            channel,
            0x00,
            0x00
        ]);
    }

    internal byte[] CreateLowBatFrame()
    {
        return StandardCrcHelper.AppendCrc((byte[])
        [
            (byte)'B',
            0x00,
            0x00,
            0x00
        ]);
    }

    internal byte[] CreateMeasureRContRBeepFrame(byte channel, ushort DACValue)
    {
        MemoryStream stream = new MemoryStream();
        BinaryReader reader = new BinaryReader(stream);
        BinaryWriter writer = new BinaryWriter(stream);
        // The stream holds three bytes: channel, then DACValue low byte first. For channel 3 and
        // DACValue 0x0102 the frame body is 'X', 0x03, 0x02, 0x01, 0x00, 0x00.
        writer.Write(channel);
        writer.Write(DACValue);
        stream.Position = 0L;
        return StandardCrcHelper.AppendCrc((byte[])
        [
            (byte)'X',
            reader.ReadByte(),
            reader.ReadByte(),
            reader.ReadByte(),
            0x00,
            0x00
        ]);
    }

    internal byte[] CreateReadAndResetCountersFrame(bool clearCounters)
    {
        byte[] result = new byte[4];
        result[0] = (byte)'F';
        // A true clearCounters puts 0 in the second byte and false puts 1; the last two bytes of
        // the four-byte body stay zero.
        if (clearCounters)
        {
            result[1] = 0;
        }
        else
        {
            result[1] = 1;
        }
        return StandardCrcHelper.AppendCrc(result);
    }
}
