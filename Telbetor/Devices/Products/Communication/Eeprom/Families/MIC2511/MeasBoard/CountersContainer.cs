/*
 * Parses a fixed-size counters frame into the fields of CountersContainerBase.
 */
using Telbetor.Devices.Products.Communication.Eeprom.Families.ElvaLix.Containers;


namespace Telbetor.Devices.Products.Communication.Eeprom.Families.MIC2511.MeasBoard
{
    using System;
    using System.IO;

    public class CountersContainer : CountersContainerBase
    {
        public CountersContainer(byte[] frame)
        {
            // Any length other than Size throws. BinaryReader reads the counter as little-endian,
            // then 6 and 32 bytes follow: 2 + 6 + 32 = 40.
            if (frame.Length != Size)
                throw new ArgumentOutOfRangeException();

            MemoryStream ms = new MemoryStream();
            BinaryReader br = new BinaryReader(ms);
            BinaryWriter bw = new BinaryWriter(ms);
            bw.Write(frame);
            ms.Position = 0;
            NumberOfPowersUp = br.ReadUInt16();
            Free00 = br.ReadBytes(6);
            Free01 = br.ReadBytes(32); 
        }

        public static int Size => 40;
    }
}
