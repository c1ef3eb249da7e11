/*
 * Builds the command frames for the signal tower protocol. Each frame starts with a length byte
 * equal to the buffer size minus 3, followed by a one-byte command code. Any 16-bit parameters are
 * carried low byte first, and StandardCrcHelper.AppendCrc finishes the frame. The serial
 * communication class requests one of these frames per command and sends it unchanged.
 */
using Telbetor.Devices.Communication;
using Telbetor.Security;

namespace Telbetor.Devices.Specialized.SignalTower;

public class SignalTowerFrameBuilder : DeviceCommunicationFrameBuilder
{
    internal byte[] CreateIdentificationFrame()
    {
        var frame = new byte[4];
        frame[0] = (byte)(frame.Length - 3);
        frame[1] = 0x56;
        frame = StandardCrcHelper.AppendCrc(frame);
        return frame;
    }

    internal byte[] CreateInitialTestFrame()
    {
        var frame = new byte[4];

        frame[0] = (byte)(frame.Length - 3);
        frame[1] = 0x49;

        frame = StandardCrcHelper.AppendCrc(frame);
        return frame;
    }

    internal byte[] CreateSetStateLedFrame(LedColors ledColor, int ledOnTime, int ledOffTime)
    {
        var frame = new byte[9];

        // The length byte is 9 - 3 = 6. The command byte and six payload bytes fill indexes 1 to
        // 6.
        frame[0] = (byte)(frame.Length - 3);
      
        frame[1] = 0x4C;
        
        frame[2] = (byte)ledColor;
        // On and off times are sent as 16-bit little-endian values, and bits above 16 are dropped.
        // For example, 70000 (0x11170) goes out as 0x1170, which is 4464.
        frame[3] = (byte)ledOnTime;
        frame[4] = (byte)(ledOnTime >> 8);
        frame[5] = (byte)ledOffTime;
        frame[6] = (byte)(ledOffTime >> 8);

        frame = StandardCrcHelper.AppendCrc(frame);
        return frame;
    }

    internal byte[] CreateClearStateFrame()
    {
        var frame = new byte[4];
      
        frame[0] = (byte)(frame.Length - 3);
       
        frame[1] = 0x43;
        
        frame = StandardCrcHelper.AppendCrc(frame);
        return frame;
    }

    internal byte[] CreateSetSoundFrame(int[] timeLength, int[] frequency)
    {
        // Each tone takes four bytes: time, then frequency, both 16-bit little-endian. With 3
        // tones the buffer is 5 + 12 = 17 bytes and byte 0 is 14.
        var frame = new byte[5 + (timeLength.Length * 4)];

        frame[0] = (byte)(frame.Length - 3);
       
        frame[1] = 0x53;
        
        frame[2] = (byte)timeLength.Length;
        for (var i = 0; i < timeLength.Length; i++)
        {
            frame[3 + (4 * i)] = (byte)timeLength[i];
            frame[4 + (4 * i)] = (byte)(timeLength[i] >> 8);
            // frequency is read with the same index i, so it must be at least as long as
            // timeLength. SetSound checks that the lengths are equal before calling.
            frame[5 + (4 * i)] = (byte)frequency[i];
            frame[6 + (4 * i)] = (byte)(frequency[i] >> 8);
        }

        frame = StandardCrcHelper.AppendCrc(frame);
        return frame;
    }
}
