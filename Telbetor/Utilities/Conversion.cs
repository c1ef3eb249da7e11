/*
 * Converts between .NET numbers and byte arrays, with no state shared between calls. Each method
 * writes or reads through a BinaryWriter or BinaryReader over a MemoryStream, which use
 * little-endian IEEE and two's-complement layouts, and then rearranges the bytes. Two pairs of
 * methods move a single between IEEE layout and a four-byte layout that keeps the IEEE exponent
 * plus one in a byte of its own and the sign in bit 7 of the top mantissa byte. The two pairs
 * differ only in whether the 16-bit halves are swapped. The typed readers and writers reverse
 * bytes only for MsbToLsb.
 */
using System;
using Telbetor.Properties;
using System.IO;

namespace Telbetor.Utilities;

public static class Conversion
{
    /// <summary>
    /// Produces [sign|top 7 mantissa bits, exponent+1, mantissa low byte, mantissa low byte]. For
    /// example, 1.0f has IEEE bytes 00 00 80 3F, which give the exponent byte ((3F&lt;&lt;1)|1)+1 =
    /// 80 and the mantissa byte 00, so after the half swap the result is 00 80 00 00.
    /// </summary>
    public static byte[] PCSingleToMspSingle(float value)
    {
        var bytesInverted = new byte[4];
        var bytes = new byte[4];
        var writer = new BinaryWriter(new MemoryStream(bytes));
        writer.Write(value);
        writer.Close();
        // Four bytes can only sum to 1020 when each is 0xFF; that pattern is copied without bit
        // shuffling, but it still goes through the half swap below.
        if (bytes[0] + bytes[1] + bytes[2] + bytes[3] == 1020)
            Array.Copy(bytes, bytesInverted, 4);
        else
        {
            bytesInverted[0] = bytes[0];
            bytesInverted[1] = bytes[1];
            // The sign moves from the top IEEE bit to bit 7 of the third byte, replacing the
            // lowest exponent bit that sat there.
            bytesInverted[2] = (byte)(bytes[2] & 127);
            if ((bytes[3] & 128) > 0)
                bytesInverted[2] |= 128;
            // The exponent is rebuilt from the seven bits in byte 3 and the one bit in bit 7 of
            // byte 2; the shift pushes the sign out of the byte.
            bytesInverted[3] = (byte)((bytes[3] << 1) & 254);
            if ((bytes[2] & 128) > 0)
                bytesInverted[3] |= 1;
            // Zero keeps exponent 0, so it stays zero in the other layout; -0f compares equal to
            // 0f and also skips the increment.
            if (value != 0f)
                ++bytesInverted[3];
        }
        // These three copies swap the 16-bit halves, reusing bytes as scratch space because the
        // writer no longer needs it.
        Array.Copy(bytesInverted, 0, bytes, 0, 2);
        Array.Copy(bytesInverted, 2, bytesInverted, 0, 2);
        Array.Copy(bytes, 0, bytesInverted, 2, 2);
        return bytesInverted;
    }

    /// <summary>
    /// Reverses PCSingleToMspSingle, reading only the first four bytes of a copy, so the caller's
    /// array is left unchanged. For example, 00 80 00 00 swaps to 00 00 00 80, the exponent 80
    /// drops to 7F, and the IEEE bytes 00 00 80 3F read back as 1.0f.
    /// </summary>
    public static float MspSingleToPCSingle(byte[] value)
    {
        var word = new byte[2];
        var ieeeBytes = new byte[4];
        var mspBytes = new byte[4];
        Array.Copy(value, mspBytes, 4);
        Array.Copy(mspBytes, 0, word, 0, 2);
        Array.Copy(mspBytes, 2, mspBytes, 0, 2);
        Array.Copy(word, 0, mspBytes, 2, 2);
        ieeeBytes[0] = mspBytes[0];
        ieeeBytes[1] = mspBytes[1];
        // The sbyte cast keeps the bits: the decrement and the masked shift below give the same
        // low bits as byte arithmetic would.
        sbyte exponent = (sbyte)mspBytes[3];
        // An exponent of 0 stays 0 instead of wrapping, so all-zero input reads as 0f.
        if (exponent != 0)
            --exponent;
        ieeeBytes[2] = (byte)(mspBytes[2] & 127);
        // The lowest exponent bit returns to bit 7 of IEEE byte 2, and the sign in bit 7 of the
        // mantissa byte returns to the top of byte 3.
        if ((exponent & 1) > 0)
            ieeeBytes[2] |= 128;
        ieeeBytes[3] = (byte)((exponent >> 1) & 127);
        if ((mspBytes[2] & 128) > 0)
            ieeeBytes[3] |= 128;
        var input = new BinaryReader(new MemoryStream(ieeeBytes));
        var single = input.ReadSingle();
        input.Close();
        return single;
    }

    /// <summary>
    /// Uses the same layout as PCSingleToMspSingle but without the half swap. For example, -1.0f
    /// has IEEE bytes 00 00 80 BF, which give ((BF&lt;&lt;1)|1)+1 = 180, cut to 80 by the byte
    /// cast, and byte 2 becomes 00|80, so the result is 00 00 80 80.
    /// </summary>
    public static byte[] SingleToByteMspFloat(float value)
    {
        var numArray = new byte[4];
        var writer = new BinaryWriter(new MemoryStream(numArray));
        writer.Write(value);
        writer.Close();
        // If all four bytes are 0xFF, the raw IEEE bytes are returned unchanged.
        if (numArray[0] != byte.MaxValue || numArray[1] != byte.MaxValue || numArray[2] != byte.MaxValue ||
            numArray[3] != byte.MaxValue)
        {
            // The original byte 3 is saved because the next line overwrites it. Byte 2 must be
            // read for its exponent bit before it is overwritten.
            byte topByte = numArray[3];
            // The sign bit, shifted into bit 8, is dropped by the byte cast. The +1 is skipped
            // whenever the whole top IEEE byte is zero, and 0f is one such case.
            numArray[3] = (byte)(((numArray[3] << 1) | (numArray[2] >> 7)) + (numArray[3] == 0 ? 0 : 1));
            numArray[2] = (byte)((numArray[2] & 127) | (topByte & 128));
        }

        return numArray;
    }

    /// <summary>
    /// Reverses SingleToByteMspFloat and needs exactly four bytes. For example, 00 00 80 80 gives
    /// exponent 80-1 = 7F, whose bit 0 sets bit 7 of byte 2, byte 3 becomes 3F|80 = BF, and the
    /// result reads as -1.0f.
    /// </summary>
    public static float BytesMspFloatToSingle(byte[] value)
    {
        if (value.Length == 4)
        {
            var numArray = new byte[4];
            numArray[0] = value[0];
            numArray[1] = value[1];
            numArray[2] = (byte)(value[2] & 127);
            byte data = value[3];
            if (data != 0)
                --data;
            if (BitTest(data, 0))
                numArray[2] |= 128;
            numArray[3] = (byte)((data >> 1) & 127);
            if (BitTest(value[2], 7))
                numArray[3] |= 128;
            var input = new BinaryReader(new MemoryStream(numArray));
            var single = input.ReadSingle();
            input.Close();
            return single;
        }

        throw new ArgumentException(Resources.M_BytesTableInvalidSizeForDestinationType, nameof(value));
    }

    /// <summary>
    /// Bit 0 is the least significant bit, so BitTest(0x80, 7) is true.
    /// </summary>
    public static bool BitTest(byte data, byte which)
    {
        return ((data >> which) & 1) != 0;
    }

    /// <summary>
    /// MsbToLsb reverses the caller's array in place before the read, so the argument is modified.
    /// </summary>
    public static float BytesToSingle(byte[] value, MemoryValueRepresentation representation)
    {
        if (value.Length == 4)
        {
            // BinaryReader reads little-endian, so MsbToLsb (big-endian) input is reversed
            // first.
            if (representation == MemoryValueRepresentation.MsbToLsb)
                Array.Reverse(value, 0, 4);
            var input = new BinaryReader(new MemoryStream(value));
            var single = input.ReadSingle();
            input.Close();
            return single;
        }

        throw new ArgumentException(Resources.M_BytesTableInvalidSizeForDestinationType, nameof(value));
    }

    /// <summary>
    /// As in BytesToSingle, MsbToLsb reverses the caller's eight bytes in place before the read.
    /// </summary>
    public static double BytesToDouble(byte[] value, MemoryValueRepresentation representation)
    {
        if (value.Length == 8)
        {
            if (representation == MemoryValueRepresentation.MsbToLsb)
                Array.Reverse(value, 0, 8);
            var input = new BinaryReader(new MemoryStream(value));
            var num = input.ReadDouble();
            input.Close();
            return num;
        }

        throw new ArgumentException(Resources.M_BytesTableInvalidSizeForDestinationType, nameof(value));
    }

    /// <summary>
    /// Reads counter doubles packed back to back, so value must hold exactly 8 × counter bytes; a
    /// counter of 3 needs 24. A counter of 0 with an empty array gives an empty result.
    /// </summary>
    public static double[] BytesToDouble(byte[] value, MemoryValueRepresentation representation, ushort counter)
    {
        if (value.Length == 8 * counter)
        {
            // Each value's 8 bytes are reversed on their own, so the values keep their order.
            if (representation == MemoryValueRepresentation.MsbToLsb)
                for (var index = 0; index < counter; ++index) Array.Reverse(value, 8 * index, 8);
            var result = new double[counter];
            var stream = new MemoryStream();
            var writer = new BinaryWriter(stream);
            var reader = new BinaryReader(stream);
            // The bytes are copied into a growable stream and rewound, so the reader starts at the
            // first value.
            writer.Write(value, 0, 8 * counter);
            stream.Position = 0L;
            for (var index = 0; index < counter; ++index) result[index] = reader.ReadDouble();
            return result;
        }

        throw new ArgumentException(Resources.M_BytesTableInvalidSizeForDestinationType, nameof(value));
    }

    /// <summary>
    /// The integer readers follow one rule: the length must match the type exactly, or
    /// ArgumentException is thrown, and MsbToLsb reverses value in place. For example, 00 00 01 02
    /// with MsbToLsb becomes 02 01 00 00 and reads as 258.
    /// </summary>
    public static int BytesToInt(byte[] value, MemoryValueRepresentation representation)
    {
        if (value.Length == 4)
        {
            if (representation == MemoryValueRepresentation.MsbToLsb)
                Array.Reverse(value, 0, 4);
            var input = new BinaryReader(new MemoryStream(value));
            var int32 = input.ReadInt32();
            input.Close();
            return int32;
        }

        throw new ArgumentException(Resources.M_BytesTableInvalidSizeForDestinationType, nameof(value));
    }

    public static uint BytesToUInt(byte[] value, MemoryValueRepresentation representation)
    {
        if (value.Length == 4)
        {
            if (representation == MemoryValueRepresentation.MsbToLsb)
                Array.Reverse(value, 0, 4);
            var input = new BinaryReader(new MemoryStream(value));
            var UInt32 = input.ReadUInt32();
            input.Close();
            return UInt32;
        }

        throw new ArgumentException(Resources.M_BytesTableInvalidSizeForDestinationType, nameof(value));
    }

    public static ushort BytesToUShort(byte[] value, MemoryValueRepresentation representation)
    {
        if (value.Length == 2)
        {
            if (representation == MemoryValueRepresentation.MsbToLsb)
                Array.Reverse(value, 0, 2);
            var input = new BinaryReader(new MemoryStream(value));
            var uint16 = input.ReadUInt16();
            input.Close();
            return uint16;
        }

        throw new ArgumentException(Resources.M_BytesTableInvalidSizeForDestinationType, nameof(value));
    }

    public static short BytesToShort(byte[] value, MemoryValueRepresentation representation)
    {
        if (value.Length == 2)
        {
            if (representation == MemoryValueRepresentation.MsbToLsb)
                Array.Reverse(value, 0, 2);
            var input = new BinaryReader(new MemoryStream(value));
            var int16 = input.ReadInt16();
            input.Close();
            return int16;
        }

        throw new ArgumentException(Resources.M_BytesTableInvalidSizeForDestinationType, nameof(value));
    }

    /// <summary>
    /// MsbToLsb reverses BinaryWriter's little-endian output, so the returned bytes are in
    /// big-endian order.
    /// </summary>
    public static byte[] FloatToBytes(float value, MemoryValueRepresentation representation)
    {
        var numArray = new byte[4];
        var writer = new BinaryWriter(new MemoryStream(numArray));
        writer.Write(value);
        writer.Close();
        if (representation == MemoryValueRepresentation.MsbToLsb)
            Array.Reverse(numArray, 0, 4);
        return numArray;
    }

    /// <summary>
    /// The writers fill a fixed-size array and reverse it only for MsbToLsb; any other
    /// representation returns little-endian order. For example, UIntToBytes(0x01020304, MsbToLsb)
    /// returns 01 02 03 04.
    /// </summary>
    public static byte[] UIntToBytes(uint value, MemoryValueRepresentation representation)
    {
        var numArray = new byte[4];
        var writer = new BinaryWriter(new MemoryStream(numArray));
        writer.Write(value);
        writer.Close();
        if (representation == MemoryValueRepresentation.MsbToLsb)
            Array.Reverse(numArray, 0, 4);
        return numArray;
    }

    public static byte[] IntToBytes(int value, MemoryValueRepresentation representation)
    {
        var numArray = new byte[4];
        var writer = new BinaryWriter(new MemoryStream(numArray));
        writer.Write(value);
        writer.Close();
        if (representation == MemoryValueRepresentation.MsbToLsb)
            Array.Reverse(numArray, 0, 4);
        return numArray;
    }

    public static byte[] UShortToBytes(ushort value, MemoryValueRepresentation representation)
    {
        var numArray = new byte[2];
        var writer = new BinaryWriter(new MemoryStream(numArray));
        writer.Write(value);
        writer.Close();
        if (representation == MemoryValueRepresentation.MsbToLsb)
            Array.Reverse(numArray, 0, 2);
        return numArray;
    }

    public static byte[] DoubleToBytes(double value, MemoryValueRepresentation representation)
    {
        var numArray = new byte[8];
        var writer = new BinaryWriter(new MemoryStream(numArray));
        writer.Write(value);
        writer.Close();
        if (representation == MemoryValueRepresentation.MsbToLsb)
            Array.Reverse(numArray, 0, 8);
        return numArray;
    }

    public static byte[] ShortToBytes(short value, MemoryValueRepresentation representation)
    {
        var numArray = new byte[2];
        var writer = new BinaryWriter(new MemoryStream(numArray));
        writer.Write(value);
        writer.Close();
        if (representation == MemoryValueRepresentation.MsbToLsb)
            Array.Reverse(numArray, 0, 2);
        return numArray;
    }

    /// <summary>
    /// Parses the whole string as one hex number into a uint, whatever its length, so "1A" gives
    /// 1×16+10 = 26. An empty string gives 0, and any character outside 0-9, A-F and a-f makes the
    /// result 0, even after valid digits.
    /// </summary>
    public static uint GetByteFromHexString(string text)
    {
        uint num = 0;
        for (; text.Length > 0; text = text[1..])
        {
            num *= 16U;
            if (text[0] >= '0' && text[0] <= '9')
            {
                // 48, 65 and 97 are the character codes of '0', 'A' and 'a'.
                num += text[0] - 48U;
            }
            else if (text[0] >= 'A' && text[0] <= 'F')
            {
                num += text[0] + 10U - 65U;
            }
            else
            {
                if (text[0] < 'a' || text[0] > 'f')
                    return 0;
                num += text[0] + 10U - 97U;
            }
        }

        return num;
    }
}
