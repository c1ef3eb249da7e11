/*
 * Builds short command frames for an EEPROM-family device. Each method writes a one-byte command
 * code and then its byte arguments into a MemoryStream. It copies that body into an array two
 * bytes longer and passes the array to StandardCrcHelper.AppendCrc before returning it. The
 * methods share no state, so they can be called in any order, and only CreateSetHVGenerator can be
 * replaced by a subclass.
 */
using System.IO;
using Telbetor.Devices.ElvaLix.Containers;
using Telbetor.Devices.Eeprom;
using Telbetor.Security;

namespace Telbetor.Devices.Products.Communication.Eeprom.Families.PAT.PAT8XX;

public class PATFrameBuilder : EepromDeviceFrameBuilder
{
    /// <summary>
    /// The body is the command byte, then calibratedValue, then channelNumber, which is the reverse
    /// of the parameter order. For channelNumber 2 and calibratedValue 7 the body is 0x53, 7, 2 and
    /// the returned array has five bytes.
    /// </summary>
    internal byte[] CreateSetMeasureChannelFrame(byte channelNumber, byte calibratedValue)
    {
        var mStream = new MemoryStream();
        var binWriter = new BinaryWriter(mStream);
        var binReader = new BinaryReader(mStream);

        binWriter.Write((byte)0x53);
        binWriter.Write(calibratedValue);
        binWriter.Write(channelNumber);
        // The writer leaves the position at the end of the stream. Rewinding lets the reader copy
        // the body from its start; without it the first ReadByte would throw EndOfStreamException.
        mStream.Position = 0;
        // Two bytes past the body are reserved at the end of the frame for the CRC that AppendCrc
        // adds.
        var bytes = new byte[mStream.Length + 2];
        for (var i = 0; i < mStream.Length; i++)
            bytes[i] = binReader.ReadByte();

        StandardCrcHelper.AppendCrc(bytes);
        return bytes;
    }

    internal byte[] CreateSetRelayFrame(byte calibratedValue)
    {
        var mStream = new MemoryStream();
        var binWriter = new BinaryWriter(mStream);
        var binReader = new BinaryReader(mStream);

        binWriter.Write((byte)0x4E);
        binWriter.Write(calibratedValue);
        mStream.Position = 0;
        var bytes = new byte[mStream.Length + 2];
        for (var i = 0; i < mStream.Length; i++)
            bytes[i] = binReader.ReadByte();

        StandardCrcHelper.AppendCrc(bytes);
        return bytes;
    }

    internal byte[] CreateSetOneTestRelayFrame(byte relayNumber)
    {
        var mStream = new MemoryStream();
        var binWriter = new BinaryWriter(mStream);
        var binReader = new BinaryReader(mStream);

        binWriter.Write((byte)0x6E);
        binWriter.Write(relayNumber);
        mStream.Position = 0;
        var bytes = new byte[mStream.Length + 2];
        for (var i = 0; i < mStream.Length; i++)
            bytes[i] = binReader.ReadByte();

        StandardCrcHelper.AppendCrc(bytes);
        return bytes;
    }

    /// <summary>
    /// Example: CreateMeasureFrame(3, 10) gives body 0x4D, 3, 10 in a five-byte frame.
    /// </summary>
    internal byte[] CreateMeasureFrame(byte numberParameters, byte numberofPeriods)
    {
        var mStream = new MemoryStream();
        var binWriter = new BinaryWriter(mStream);
        var binReader = new BinaryReader(mStream);

        binWriter.Write((byte)0x4D);
        binWriter.Write(numberParameters);
        binWriter.Write(numberofPeriods);
        mStream.Position = 0;
        var bytes = new byte[mStream.Length + 2];
        for (var i = 0; i < mStream.Length; i++)
            bytes[i] = binReader.ReadByte();
        StandardCrcHelper.AppendCrc(bytes);
        return bytes;
    }

    /// <summary>
    /// Virtual, so a derived builder can replace this frame.
    /// </summary>
    internal virtual byte[] CreateSetHVGenerator(byte voltage)
    {
        var mStream = new MemoryStream();
        var binWriter = new BinaryWriter(mStream);
        var binReader = new BinaryReader(mStream);

        binWriter.Write((byte)0x55);
        binWriter.Write(voltage);
        mStream.Position = 0;
        var bytes = new byte[mStream.Length + 2];
        for (var i = 0; i < mStream.Length; i++)
            bytes[i] = binReader.ReadByte();

        StandardCrcHelper.AppendCrc(bytes);
        return bytes;
    }

    internal byte[] CreateSetOFF(byte calibratedValue)
    {
        var mStream = new MemoryStream();
        var binWriter = new BinaryWriter(mStream);
        var binReader = new BinaryReader(mStream);

        binWriter.Write((byte)0x46);
        binWriter.Write(calibratedValue);
        mStream.Position = 0;
        var bytes = new byte[mStream.Length + 2];
        for (var i = 0; i < mStream.Length; i++)
            bytes[i] = binReader.ReadByte();

        StandardCrcHelper.AppendCrc(bytes);
        return bytes;
    }
}
