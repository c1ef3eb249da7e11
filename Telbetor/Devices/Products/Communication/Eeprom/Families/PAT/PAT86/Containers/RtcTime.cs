namespace Telbetor.Devices.Products.Communication.Eeprom.Families.PAT.PAT86.Containers
{
    using System;
    using System.IO;

    /// <summary>
    /// The meter's real-time clock as it stores it: eight clock register bytes followed by the
    /// seconds counter (uint, little-endian).
    /// </summary>
    public class RtcTime
    {
        public const int Size = 12;

        /// <summary>
        /// The frame must be exactly Size bytes, or ArgumentOutOfRangeException is thrown.
        /// </summary>
        public RtcTime(byte[] frame)
        {
            if (frame.Length != Size)
            {
                throw new ArgumentOutOfRangeException();
            }

            var reader = new BinaryReader(new MemoryStream(frame));
            this.Second = reader.ReadByte();
            this.Minutes = reader.ReadByte();
            this.Hours = reader.ReadByte();
            this.Day = reader.ReadByte();
            this.Date = reader.ReadByte();
            this.Month = reader.ReadByte();
            this.Years = reader.ReadByte();
            this.Control = reader.ReadByte();
            this.SecTime = reader.ReadUInt32();
        }

        public byte Second { get; private set; }

        public byte Minutes { get; private set; }

        public byte Hours { get; private set; }

        /// <summary>
        /// Day of the week.
        /// </summary>
        public byte Day { get; private set; }

        /// <summary>
        /// Day of the month.
        /// </summary>
        public byte Date { get; private set; }

        public byte Month { get; private set; }

        public byte Years { get; private set; }

        public byte Control { get; private set; }

        /// <summary>
        /// Seconds counted by the clock.
        /// </summary>
        public uint SecTime { get; private set; }
    }
}
