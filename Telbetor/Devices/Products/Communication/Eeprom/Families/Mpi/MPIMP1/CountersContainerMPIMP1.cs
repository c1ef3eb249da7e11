/*
 * Parses a fixed 26-byte counters block: a 16-bit power-up count followed by six 32-bit
 * measurement counters, read little-endian in the order shown.
 */
using Telbetor.Devices.Products.Communication.Eeprom.Families.ElvaLix.Containers;
using System;
using System.IO;

namespace Telbetor.Devices.Products.Communication.Eeprom.Families.Mpi.MPIMP1
{
    public class CountersContainerMPIMP1 : CountersContainerBase
    {

        public CountersContainerMPIMP1(byte[] frame)
        {
            // A null frame leaves every counter at zero, while a frame of any length other than
            // Size throws ArgumentOutOfRangeException.
            if (frame == null)
                return;

            if (frame.Length != Size)
                throw new ArgumentOutOfRangeException();

            var stream = new MemoryStream();
            var reader = new BinaryReader(stream);
            var writer = new BinaryWriter(stream);
            writer.Write(frame);

            stream.Position = 0;

            NumberOfPowersUp = reader.ReadUInt16();
            NumberOfMeasuresRcont = reader.ReadUInt32();
            NumberOfMeasuresZlpeRcd = reader.ReadUInt32();
            NumberOfMeasuresZlnZlpe = reader.ReadUInt32();
            NumberOfMeasuresRcd = reader.ReadUInt32();
            NumberOfMeasuresRiso = reader.ReadUInt32();
            NumberOfMeasuresRe = reader.ReadUInt32();
        }

        public UInt32 NumberOfMeasuresRcont { get; set; }
        public UInt32 NumberOfMeasuresZlpeRcd { get; set; }
        public UInt32 NumberOfMeasuresZlnZlpe { get; set; }
        public UInt32 NumberOfMeasuresRcd { get; set; }
        public UInt32 NumberOfMeasuresRiso { get; set; }
        public UInt32 NumberOfMeasuresRe { get; set; }

        /// <summary>
        /// 2 bytes for the power-up count plus six counters of 4 bytes each gives 26.
        /// </summary>
        public static int Size => 26; //size can't be changed 
    }
}
