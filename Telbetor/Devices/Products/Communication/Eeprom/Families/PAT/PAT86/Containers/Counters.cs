/*
 * Decodes a fixed 40-byte block of usage counters by reading it field by field with BinaryReader,
 * which reads in little-endian order.
 */
namespace Telbetor.Devices.Products.Communication.Eeprom.Families.PAT.PAT86.Containers
{
    using System;
    using System.IO;
    using Telbetor.Devices.Products.Communication.Eeprom.Families.ElvaLix.Containers;

    public class Counters : CountersContainerBase
    {
        public Counters(byte[] frame)
        {
            // Only a frame of exactly 40 bytes is accepted; a shorter or longer one throws
            // ArgumentOutOfRangeException before anything is read.
            if (frame.Length != Size)
            {
                throw new ArgumentOutOfRangeException();
            }

            var memory = new MemoryStream();
            var reader = new BinaryReader(memory);
            new BinaryWriter(memory).Write(frame);
            // Rewinding is needed because writing leaves the stream at its end, where the first
            // read would throw EndOfStreamException.
            memory.Position = 0;

            // Four ushort counters fill bytes 0 to 7; NumberOfPowersUp is inherited from
            // CountersContainerBase and set here.
            this.NumberOfPowersUp = reader.ReadUInt16();
            this.NumberOfChargingStart = reader.ReadUInt16();
            this.NumberOfChargingFull = reader.ReadUInt16();
            this.NumberOfChargingErrors = reader.ReadUInt16();

            // Eight uint counters follow in bytes 8 to 39, so 8 + 8 × 4 = 40 matches Size.
            this.NumberOfMeasuresRLN = reader.ReadUInt32();
            this.NumberOfMeasuresRpe = reader.ReadUInt32();
            this.NumberOfMeasuresRiso = reader.ReadUInt32();
            this.NumberOfMeasuresISub = reader.ReadUInt32();
            this.NumberOfMeasuresIleak = reader.ReadUInt32();
            this.NumberOfMeasuresPower = reader.ReadUInt32();
            this.NumberOfMeasuresRcd = reader.ReadUInt32();
            this.NumberOfMeasuresWelder = reader.ReadUInt32();
        }

        /// <summary>
        /// Declared new to hide the base Size, so Counters.Size gives this layout's 40 bytes.
        /// </summary>
        public static new int Size => 40;

        public ushort NumberOfChargingStart { get; private set; }

        public ushort NumberOfChargingFull { get; private set; }

        public ushort NumberOfChargingErrors { get; private set; }

        public uint NumberOfMeasuresRLN { get; private set; }

        public uint NumberOfMeasuresRpe { get; private set; }

        public uint NumberOfMeasuresRiso { get; private set; }

        public uint NumberOfMeasuresISub { get; private set; }

        public uint NumberOfMeasuresIleak { get; private set; }

        public uint NumberOfMeasuresPower { get; private set; }

        public uint NumberOfMeasuresRcd { get; private set; }

        public uint NumberOfMeasuresWelder { get; private set; }
    }
}
