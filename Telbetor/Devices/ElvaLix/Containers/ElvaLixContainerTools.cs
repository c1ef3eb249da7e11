/*
 * Translates between a binary frame of id/value records and a Hashtable keyed by IdValueEnum. The
 * top four bits of each 16-bit id pick an IdVarEnum. IdVarTypeEnumDecoder maps that IdVarEnum to
 * the CLR type that decides how the value is read or written. CreateContainerContens reads an id
 * and then a value of that type until the frame is used up, and CreatFrameContens writes each key
 * and value in the same layout, so the two mirror each other for the handled types. Strings are a
 * 16-bit byte count followed by UTF-8 bytes, and other values take the width of their type in
 * BinaryReader/BinaryWriter little-endian form.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;

namespace Telbetor.Devices.ElvaLix.Containers
{
    public static class ElvaLixContainerTools
    {
        /// <summary>
        /// Keeps only the top four bits of the 16-bit id, the bits that carry its value type.
        /// </summary>
        private const ushort IdTypeMask = 0xF000;
        /// <summary>
        /// Shifting by 12 moves those bits down to 0..15; for example 0x2005 &amp; 0xF000 = 0x2000,
        /// which shifts to 2.
        /// </summary>
        private const int IdTypeRotateValue = 12;

        /// <summary>
        /// Scans every defined IdValueEnum member and keeps those whose type bits equal idVar; the
        /// list is empty when none match.
        /// </summary>
        public static List<IdValueEnum> GetValueEnumList(IdVarEnum idVar)
        {
            return ((IdValueEnum[])System.Enum.GetValues(typeof(IdValueEnum)))
                .Where(x => GetIdVar(x) == idVar)
                .ToList();
        }

        public static IdVarEnum GetIdVar(IdValueEnum idValue)
        {
            return (IdVarEnum)((IdTypeMask & (ushort)idValue) >> IdTypeRotateValue);
        }

        public static Type GetType(IdValueEnum idValue)
        {
            return IdVarTypeEnumDecoder.KeyValuePairs[GetIdVar(idValue)];
        }

        /// <summary>
        /// An empty frame gives an empty Hashtable. A repeated id makes Hashtable.Add throw, and a
        /// frame that ends inside a fixed-width value makes BinaryReader throw
        /// EndOfStreamException.
        /// </summary>
        public static Hashtable CreateContainerContens(byte[] resultFrame)
        {
            var ContenerContents = new Hashtable();

            // The frame is copied into one stream shared by the writer and the reader, then
            // rewound so that reading starts at the first id.
            var memoryStream = new MemoryStream();
            var binaryReader = new BinaryReader(memoryStream);
            var binaryWriter = new BinaryWriter(memoryStream);
            binaryWriter.Write(resultFrame);
            memoryStream.Position = 0;
            // Each pass consumes one record: 2 bytes of id plus the value, e.g. 6 bytes for an id
            // typed as float.
            while (memoryStream.Position < resultFrame.Length)
            {
                var idValueEnum = (IdValueEnum)binaryReader.ReadUInt16();
                var type = GetType(idValueEnum);
                if (type == typeof(float))
                {
                    ContenerContents.Add(idValueEnum, binaryReader.ReadSingle());

                    continue;
                }

                if (type == typeof(short))
                {
                    ContenerContents.Add(idValueEnum, binaryReader.ReadInt16());

                    continue;
                }

                if (type == typeof(ushort))
                {
                    ContenerContents.Add(idValueEnum, binaryReader.ReadUInt16());

                    continue;
                }

                if (type == typeof(byte))
                {
                    ContenerContents.Add(idValueEnum, binaryReader.ReadByte());

                    continue;
                }

                if (type == typeof(sbyte))
                {
                    ContenerContents.Add(idValueEnum, binaryReader.ReadSByte());

                    continue;
                }

                if (type == typeof(char))
                {
                    // BinaryReader decodes a char as UTF-8 by default, so this read may take more
                    // than one byte.
                    ContenerContents.Add(idValueEnum, binaryReader.ReadChar());

                    continue;
                }

                if (type == typeof(double))
                {
                    ContenerContents.Add(idValueEnum, binaryReader.ReadDouble());

                    continue;
                }

                if (type == typeof(int))
                {
                    ContenerContents.Add(idValueEnum, binaryReader.ReadInt32());

                    continue;
                }

                if (type == typeof(uint))
                {
                    ContenerContents.Add(idValueEnum, binaryReader.ReadUInt32());

                    continue;
                }

                if (type == typeof(string))
                {
                    // The prefix counts bytes, not characters; ReadBytes returns fewer bytes
                    // instead of throwing if the frame ends first.
                    var lengthString = binaryReader.ReadUInt16();
                    var inString = Encoding.UTF8.GetString(binaryReader.ReadBytes(lengthString));
                    ContenerContents.Add(idValueEnum, inString);

                    continue;
                }

                throw new System.ArgumentOutOfRangeException();
            }

            return ContenerContents;
        }

        /// <summary>
        /// Keys are written in Hashtable enumeration order, which need not be the order they were
        /// added, and each key must be an IdValueEnum or the cast throws. Values go through
        /// Convert, so an int 5 for a byte-typed id is written as one byte, while an int 300 throws
        /// OverflowException.
        /// </summary>
        public static byte[] CreatFrameContens(Hashtable elvalixContainer)
        {
            var memoryStream = new MemoryStream();
            var binaryWriter = new BinaryWriter(memoryStream);

            foreach (var idValueEnum in elvalixContainer.Keys)
            {
                var type = GetType((IdValueEnum)idValueEnum);
                // A null value is written as 0 of the id's type, or as an empty string for a string id.
                var value = elvalixContainer[idValueEnum] ?? (type == typeof(string) ? (object)string.Empty : 0);

                // The id goes first so the reader can learn the value's type before reading the
                // value.
                binaryWriter.Write(Convert.ToUInt16(idValueEnum));
                if (type == typeof(float))
                {
                    binaryWriter.Write(Convert.ToSingle(value));

                    continue;
                }

                if (type == typeof(short))
                {
                    binaryWriter.Write(Convert.ToInt16(value));

                    continue;
                }

                if (type == typeof(ushort))
                {
                    binaryWriter.Write(Convert.ToUInt16(value));

                    continue;
                }

                if (type == typeof(byte))
                {
                    binaryWriter.Write(Convert.ToByte(value));

                    continue;
                }

                if (type == typeof(sbyte))
                {
                    binaryWriter.Write(Convert.ToSByte(value));

                    continue;
                }

                if (type == typeof(char))
                {
                    binaryWriter.Write(Convert.ToChar(value));

                    continue;
                }

                if (type == typeof(double))
                {
                    binaryWriter.Write(Convert.ToDouble(value));

                    continue;
                }

                if (type == typeof(int))
                {
                    binaryWriter.Write(Convert.ToInt32(value));

                    continue;
                }

                if (type == typeof(uint))
                {
                    binaryWriter.Write(Convert.ToUInt32(value));

                    continue;
                }

                if (type == typeof(string))
                {
                    var bytes = System.Text.Encoding.UTF8.GetBytes((string)value);
                    // The byte count, not the character count, is written: "é" gives a prefix of
                    // 2.
                    binaryWriter.Write((ushort)bytes.Length);
                    binaryWriter.Write(bytes, 0, bytes.Length);

                    continue;
                }

                throw new System.ArgumentOutOfRangeException();
            }

            return memoryStream.ToArray();
        }
    }
}
