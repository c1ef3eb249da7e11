/*
 * Reads a fixed 40-byte counters frame into eight unsigned 32-bit counters and a trailing block of
 * spare bytes. A null frame returns early and leaves every counter at zero, while any other length
 * throws. The bytes are read in order, so each property matches a fixed 4-byte slot in the frame.
 */
using Telbetor.Devices.Products.Communication.Eeprom.Families.ElvaLix.Containers;

namespace Telbetor.Devices.Products.Communication.Eeprom.Families.PVM1530.MeasBoard
{
    public class CountersContainerPvm : CountersContainerBase
    {
        public static int Size  => 40;

        public CountersContainerPvm(byte[] frame)
        {
            if (frame == null)
            {
                return;
            }

            if (frame.Length != Size)
            {
                throw new ArgumentOutOfRangeException();
            }

            // The frame is written into a MemoryStream and the stream is rewound, so the
            // BinaryReader starts at byte 0 and reads each UInt32 little-endian.
            var memStream = new MemoryStream();
            var reader = new BinaryReader(memStream);
            var writer = new BinaryWriter(memStream);
            writer.Write(frame);
            memStream.Position = 0;

            NumberOfPowersUp = reader.ReadUInt32();
            NumberOfMeasuresRiso = reader.ReadUInt32();
            NumberOfMeasuresRisoPv = reader.ReadUInt32();
            NumberOfMeasuresRcont = reader.ReadUInt32();
            NumberOfMeasuresDiodeTestForward = reader.ReadUInt32();
            NumberOfMeasuresDiodeTestReverse = reader.ReadUInt32();
            NumberOfMeasuresIsc = reader.ReadUInt32();
            NumberOfMeasuresIu = reader.ReadUInt32();
            // The eight counters use 8 × 4 = 32 bytes, so the remaining 40 − 32 = 8 bytes go here.
            Free00 = reader.ReadBytes(Size - 32);
        }

        public uint NumberOfPowersUp { get; set; }

        public uint NumberOfMeasuresRiso { get; set; }

        public uint NumberOfMeasuresRisoPv { get; set; }

        public uint NumberOfMeasuresRcont { get; set; }

        public uint NumberOfMeasuresDiodeTestForward { get; set; }

        public uint NumberOfMeasuresDiodeTestReverse { get; set; }

        public uint NumberOfMeasuresIsc { get; set; }

        public uint NumberOfMeasuresIu { get; set; }
    }
}
