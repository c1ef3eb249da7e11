/*
 * Frames commands and checks replies for the Brymen meter using a one-byte XOR checksum.
 */
namespace Telbetor.Devices.Specialized.Multimeter.Brymen.BM857s;

using System;

/// <summary>
/// Specific class for calculating and checking checksum for Brymen multimeter
/// </summary>
public static class CheckSum
{
    /// <summary>
    /// Calculation of checksum
    /// </summary>
    /// <param name="frame">input byte array</param>
    /// <returns>byte array plus checksum</returns>
    public static byte[] AppendBrymenCrc(byte[] frame)
    {
        // The layout is 0x10 0x02, then the frame, its checksum, and 0x10 0x03; a 3-byte frame
        // becomes 8 bytes with the checksum at index 5.
        var wrappedFrame = new byte[frame.Length + 5];
        wrappedFrame[0] = 0x10;
        wrappedFrame[1] = 0x02;
        frame.CopyTo(wrappedFrame, 2);
        wrappedFrame[wrappedFrame.Length - 3] = CalculateCheckSum(frame);
        wrappedFrame[wrappedFrame.Length - 2] = 0x10;
        wrappedFrame[wrappedFrame.Length - 1] = 0x03;
        return wrappedFrame;
    }

    public static byte CalculateCheckSum(byte[] data)
    {
        var Length = data.Length;
        byte checkSum = 0;

        for (var i = 0; i < Length; i++)
        {
            // XOR of every byte in order; an empty array gives 0.
            checkSum = (byte)(checkSum ^ data[i]);
        }

        return checkSum;
    }

    public static bool DataCorrect(byte[] data, int dataLenght)
    {
        byte[] dataTemp;

        dataTemp = new byte[dataLenght - 5];
        // Covers bytes from index 4 up to the checksum at dataLenght-3; the two leftover zero
        // bytes at the end of dataTemp do not change an XOR. Lengths below 7 throw.
        Buffer.BlockCopy(data, 4, dataTemp, 0, dataLenght - 7);

        var CheckSum = CalculateCheckSum(dataTemp);

        return CheckSum == data[dataLenght - 3] ? true : false;
    }
}
