/*
 * Reads typed fields from a binary stream and returns them as strings, longs or floats, using the
 * little-endian reads inherited from BinaryReader. Each call consumes exactly the bytes of one
 * field, so a caller walks a record by calling these methods in the order the fields are stored.
 * The string overload reads a fixed-width field that holds a length byte followed by ASCII
 * characters. The other overloads choose the read from the TypeCode and throw
 * NotImplementedException for codes they do not handle, before touching the stream.
 */
using System;
using System.IO;
using System.Text;

namespace Telbetor.Devices.Products.Communication
{
    public class BinaryStructDataReader : BinaryReader
    {

        /// <summary>
        /// The same stream handed to the base reader. The string overload wraps it in a second
        /// BinaryReader, so both readers share one stream position.
        /// </summary>
        private Stream stream;

        public BinaryStructDataReader(Stream inputStream) : base(inputStream)
        {
            this.stream = inputStream;
        }

        /// <summary>
        /// Consumes all wholeFieldLen bytes even when the length byte is smaller, which leaves the
        /// stream at the start of the next field. A non-String type throws before anything is read.
        /// </summary>
        public string ReadVariableFromBinaryStreamToString(TypeCode type, UInt16 wholeFieldLen)
        {
            if (type == TypeCode.String)
            {
                BinaryReader br = new BinaryReader(stream);
                byte[] stringBytes = br.ReadBytes(wholeFieldLen);
                // The result array is one byte longer than the length prefix. Example: with
                // wholeFieldLen 6 and bytes 03 41 42 43 00 00, the method returns "ABC" followed
                // by one NUL character. A zero-length field yields an empty array, and indexing
                // its first byte throws IndexOutOfRangeException.
                byte[] subStringBytes = new byte[stringBytes[0] + 1];

                UInt16 l;
                // Copying stops at the prefix length or at the end of the bytes actually read,
                // whichever comes first. With prefix 10 in a 4-byte field, only three characters
                // are copied and the remaining bytes stay zero.
                for (l = 0; l < stringBytes[0] && (1 + l) < stringBytes.Length; l++)
                {
                    subStringBytes[l] = stringBytes[1 + l];
                }
                subStringBytes[l] = 0;

                // Bytes above 0x7F are decoded by the ASCII encoding as '?'.
                return Encoding.ASCII.GetString(subStringBytes);
            }
            throw new Exception("String only method");
        }

        /// <summary>
        /// Bytes consumed depend on the type: 1 for SByte and Byte, 2, 4 or 8 for the 16, 32 and
        /// 64-bit integers, 4 for Single and 8 for Double. Floating values are formatted with the
        /// current culture.
        /// </summary>
        public string ReadVariableFromBinaryStreamToString(TypeCode type)
        {
            switch (type)
            {
                case TypeCode.SByte:
                    return this.ReadSByte().ToString();
                case TypeCode.Byte:
                    return this.ReadByte().ToString();
                case TypeCode.Int16:
                    return this.ReadInt16().ToString();
                case TypeCode.UInt16:
                    return this.ReadUInt16().ToString();
                case TypeCode.Int32:
                    return this.ReadInt32().ToString();
                case TypeCode.UInt32:
                    return this.ReadUInt32().ToString();
                case TypeCode.Int64:
                    return this.ReadInt64().ToString();
                case TypeCode.UInt64:
                    return this.ReadUInt64().ToString();
                case TypeCode.Single:
                    return this.ReadSingle().ToString();
                case TypeCode.Double:
                    return this.ReadDouble().ToString();
                default: throw new System.NotImplementedException("TypeCode [" + type.ToString() + " is not implemented");
            }
        }

        /// <summary>
        /// Every supported integer type widens to Int64 without loss. UInt64 and the floating types
        /// fall to the default branch and throw.
        /// </summary>
        public Int64 ReadVariableFromBinaryStreamToLong(TypeCode type)
        {
            switch (type)
            {
                case TypeCode.SByte:
                    return this.ReadSByte();
                case TypeCode.Byte:
                    return this.ReadByte();
                case TypeCode.Int16:
                    return this.ReadInt16();
                case TypeCode.UInt16:
                    return this.ReadUInt16();
                case TypeCode.Int32:
                    return this.ReadInt32();
                case TypeCode.UInt32:
                    return this.ReadUInt32();
                case TypeCode.Int64:
                    return this.ReadInt64();
                default:
                    throw new System.NotImplementedException("TypeCode [" + type.ToString() + " is not implemented");
            }
        }

        /// <summary>
        /// 16-bit integers convert to float exactly. The result is the raw value, and no scaling is
        /// applied here.
        /// </summary>
        public float ReadVariableFromBinaryStreamToSingle(TypeCode type)
        {
            switch (type)
            {
                case TypeCode.UInt16:
                    return this.ReadUInt16();
                case TypeCode.Int16:
                    return this.ReadInt16();
                case TypeCode.Single:
                    return this.ReadSingle();
                default:
                    throw new System.NotImplementedException("TypeCode [" + type.ToString() + " is not implemented");
            }
        }
    }
}
