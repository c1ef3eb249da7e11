/*
 * Builds request frames for the PAT805 meter as byte arrays. Most methods put a fixed leading byte
 * and their parameters into an array two bytes longer than the payload, then pass the whole array
 * to StandardCrcHelper.AppendCrc before returning it. Page and address values go low byte first,
 * either through explicit shifts or through BinaryWriter, which writes little-endian. The methods
 * keep no state, so they can be called in any order.
 */
using Telbetor.Devices.Communication.Exceptions;
using Telbetor.Devices.Products.Communication.Eeprom.Families.PAT.Enums;
using Telbetor.Devices.Products.Communication.Eeprom.Families.PAT.PAT8XX.PAT805.Enums;
using Telbetor.Devices.Products.Communication.Eeprom.Families.PAT.PAT8XX.PAT815.Enums;
using Telbetor.Security;
using System;
using System.IO;
using System.Net.NetworkInformation;
using System.Net.Sockets;
using System.Runtime.CompilerServices;
using System.Xml.Serialization;

namespace Telbetor.Devices.Products.Communication.Eeprom.Families.PAT.PAT8XX.PAT805
{
    /// <summary>
    /// Фреймбилдер для ПАТ805.
    /// </summary>
    public class PAT805FrameBuilder : PATFrameBuilder
    {
        #region internal

        /// <summary>
        /// Produces a four-byte frame whose second byte inverts the flag: ClearCounters true writes
        /// 0 and false writes 1. The last two bytes stay zero when the array goes to AppendCrc.
        /// </summary>
        internal byte[] CreateCountersReadResetFrame(bool ClearCounters)
        {
            byte[] frame = new byte[4];
            frame[0] = 70;
            if(ClearCounters)
                frame[1] = 0;
            else
                frame[1] = 1;

            StandardCrcHelper.AppendCrc(frame);
            return frame;
        }

        internal byte[] CreateReadConfigurationFrame(UInt16 page)
        {
            // The page goes low byte first: page 0x0102 gives bytes 0x02, 0x01, followed by two
            // zero bytes, five bytes in all.
            byte[] frame = new byte[] { 82, (byte)(page & 0xFF), (byte)(page >> 8), 0, 0 };
            StandardCrcHelper.AppendCrc(frame);
            return frame;
        }

        internal byte[] CreateWriteConfigurationFrame(UInt16 page, UInt16 address, byte data)
        {
            // Extends the read layout with the address, also low byte first, and one data byte.
            // Page 1, address 0x0010 and data 0xAA give 114, 1, 0, 0x10, 0, 0xAA, 0, 0.
            byte[] frame = new byte[] { 114, (byte)(page & 0xFF), (byte)(page >> 8), (byte)(address & 0xFF), (byte)(address >> 8), data, 0, 0 };
            StandardCrcHelper.AppendCrc(frame);
            return frame;
        }

        internal byte[] CreateSetRTCFrame(byte year, byte month, byte Day, byte hour, byte minute, byte second)
        {
            MemoryStream stream = new MemoryStream();
            BinaryWriter bw = new BinaryWriter(stream);
            BinaryReader br = new BinaryReader(stream);

            bw.Write((byte)116);
            bw.Write(year);
            bw.Write(month);
            bw.Write(Day);
            bw.Write(hour);
            bw.Write(minute);
            bw.Write(second);
            // The reader shares the stream with the writer, so the stream is rewound before the
            // seven written bytes are copied into the nine-byte frame.
            stream.Position = 0;

            byte[] frame = new byte[stream.Length + 2];

            for (int i = 0; i < stream.Length; i++)
            {
                frame[i] = br.ReadByte();
            }

            StandardCrcHelper.AppendCrc(frame);
            return frame;
        }

        internal byte[] CreateMeterCofigurationFrame()
        {
            byte[] frame = new byte[] { 103, 0x04, 0x00, 0x00 }; //четыре байта настроек
            StandardCrcHelper.AppendCrc(frame);
            return frame;
        }

        internal byte[] CreateSetDefaultConfigurationFrame(byte[] defaultSettings)
        {
            // The caller's bytes become the whole payload with no leading byte added, so
            // defaultSettings must already hold the complete frame body. A null array fails on
            // Length.
            byte[] frame = new byte[defaultSettings.Length + 2]; 
            Array.Copy(defaultSettings, frame, defaultSettings.Length);
            StandardCrcHelper.AppendCrc(frame);
            return frame;
        }

        internal byte[] CreateMemoryWritePageFrame(UInt16 MemoryPageAddress, byte[] MemoryPageValue)
        {
            MemoryStream stream = new MemoryStream();
            BinaryWriter bw = new BinaryWriter(stream);
            BinaryReader br = new BinaryReader(stream);

            bw.Write((byte)99);
            // BinaryWriter writes the UInt16 low byte first and the byte array raw, with no length
            // prefix. A 16-byte page therefore gives 1 + 2 + 16 = 19 bytes and a 21-byte frame.
            bw.Write(MemoryPageAddress); 
            bw.Write(MemoryPageValue);
            stream.Position = 0;

            byte[] frame = new byte[stream.Length + 2];

            for (int i = 0; i < stream.Length; i++)
            {
                frame[i] = br.ReadByte();
            }

            StandardCrcHelper.AppendCrc(frame);
            return frame;
        }

        #endregion
    }
}
