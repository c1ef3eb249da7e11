/*
 * Computes a 16-bit CRC (polynomial 0x1021, initial value 0, most significant bit first, no final
 * XOR) over a byte range, stores it low byte first after the data, and checks data against such a
 * stored value. The AppendCrc array overloads overwrite the last two bytes of the existing array,
 * so callers must reserve them, while the List overload grows the list. DataCorrect recomputes the
 * CRC over the same range and compares it with the two bytes that follow it.
 */
using System;
using System.Collections.Generic;

namespace Telbetor.Security;

public static class StandardCrcHelper
{
    public static ushort ComputeCrc(byte[] data)
    {
        return ComputeCrc(data, 0, data.Length);
    }

    public static ushort ComputeCrc(byte[] data, int dataLength)
    {
        return ComputeCrc(data, 0, dataLength);
    }

    public static ushort ComputeCrc(byte[] data, int offset, int dataLength)
    {
        if (data == null) throw new ArgumentNullException(nameof(data));
        // An empty range (dataLength 0) returns 0, and an index past the array end throws
        // IndexOutOfRangeException.
        ushort crc = 0;
        int length = offset + dataLength;

        for (int i = offset; i < length; i++)
        {
            byte currentByte = data[i];

            for (int j = 0; j < 8; j++)
            {
                // The feedback bit is the register's top bit XOR the data byte's top bit. When it
                // is set, the shifted register is XORed with 0x1021, and multiplying by 0 or 1
                // selects that.
                bool bit = ((crc & 0x8000) != 0) ^ ((currentByte & 0x80) != 0);
                crc <<= 1;
                crc ^= (ushort)(0x1021 * (bit ? 1 : 0));
                currentByte <<= 1;
            }
        }

        return crc;
    }

    public static byte[] AppendCrc(byte[] data)
    {
        // Needs at least three bytes, because the CRC covers everything except the final two,
        // which are overwritten.
        if (data.Length > 2)
        {
            ushort crc = ComputeCrc(data, data.Length - 2);
            data[^2] = (byte)crc;
            data[^1] = (byte)(crc >> 8);
            return data;
        }

        throw new ArgumentOutOfRangeException(nameof(data));
    }

    public static void AppendCrc(List<byte> data)
    {
        if (data.Count > 0)
        {
            // Low byte first, as the array overloads write it and DataCorrect reads it.
            ushort crc = ComputeCrc(data.ToArray(), data.Count);
            data.Add((byte)crc);
            data.Add((byte)(crc >> 8));
            return;
        }

        throw new ArgumentOutOfRangeException(nameof(data));
    }

    public static byte[] AppendCrc(byte[] data, ushort offset, ushort length)
    {
        if (data.Length >= offset + length + 2)
        {
            ushort crc = ComputeCrc(data, offset, length);
            data[offset + length] = (byte)crc;
            data[offset + length + 1] = (byte)(crc >> 8);
            return data;
        }

        throw new ArgumentOutOfRangeException(nameof(data));
    }

    public static byte[] AppendCrc(byte[] data, ushort offset)
    {
        if (data.Length > 2)
        {
            var temp = new byte[data.Length - offset];
            Array.Copy(data, offset, temp, 0, data.Length - offset);

            ushort crc = ComputeCrc(temp, temp.Length - 2);
            data[^2] = (byte)crc;
            data[^1] = (byte)(crc >> 8);
            return data;
        }

        throw new ArgumentOutOfRangeException(nameof(data));
    }

    public static bool DataCorrect(byte[] data)
    {
        return DataCorrect(data, data.Length - 2);
    }

    public static bool DataCorrect(byte[] data, int dataLength)
    {
        return DataCorrect(data, 0, dataLength);
    }

    public static bool DataCorrect(byte[] data, int offset, int dataLength)
    {
        if (dataLength > 0 && data.Length >= offset + dataLength + 2)
        {
            // The stored value is little-endian, so bytes 0x34 then 0x12 read as 0x1234.
            var storedCrc = (ushort)((data[offset + dataLength + 1] * 256) + data[offset + dataLength]);
            return ComputeCrc(data, offset, dataLength) == storedCrc;
        }

        return false;
    }
}
