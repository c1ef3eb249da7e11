/*
 * Parses a fixed 40-byte counters frame into a power-up count and two reserved byte blocks.
 */
using Telbetor.Devices.Products.Communication.Eeprom.Families.ElvaLix.Containers;
using System.IO;

namespace Telbetor.Devices.Products.Communication.Eeprom.Families.FT.FT01
{
    public class FT01CountersContainer : CountersContainerBase
    {
        public FT01CountersContainer(byte[] frame)
        {
            // A null frame returns early and leaves the properties unset instead of failing.
            if (frame == null) return;
            if (frame.Length != Size) throw new ArgumentOutOfRangeException();

            MemoryStream memoryStream = new MemoryStream();
            BinaryReader binaryReader = new BinaryReader(memoryStream);
            BinaryWriter binaryWriter = new BinaryWriter(memoryStream);

            binaryWriter.Write(frame);

            // Writing left the position at the end, so it is rewound for the reader to start at
            // byte 0.
            memoryStream.Position = 0;

            // Read little-endian, so the bytes 0x05 0x01 give 261.
            NumberOfPowersUp = binaryReader.ReadUInt16();

            Free00 = binaryReader.ReadBytes(6);
            Free01 = binaryReader.ReadBytes(32);
        }

        /// <summary>
        /// Must match the reads in the constructor: 2 + 6 + 32 = 40 bytes.
        /// </summary>
        public static int Size => 2 + 6 + 32;
    }
}
