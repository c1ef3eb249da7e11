/*
 * Builds request frames as byte arrays, each finished by StandardCrcHelper.AppendCrc. Most methods
 * write two fixed leading bytes plus any arguments into a MemoryStream. They then copy those bytes
 * into a buffer two bytes longer and pass that buffer to AppendCrc. The last two methods pass
 * literal arrays to AppendCrc instead. No state is shared between methods, so they can be called
 * in any order.
 */
using System.IO;

using Telbetor.Devices.Eeprom;
using Telbetor.Security;

namespace Telbetor.Devices.Products.Communication.Eeprom.Families.MIC5010
{
    public class MIC5010FrameBuilder : EepromDeviceFrameBuilder
    {
        internal byte[] CreateSetMeasureVoltageChannelFrame(byte Range, byte Track)
        {
            // The writer and the reader share one stream, so the bytes written below are read back
            // from the same buffer once Position is rewound.
            MemoryStream memoryStream = new MemoryStream();
            BinaryWriter writer = new BinaryWriter(memoryStream);
            BinaryReader reader = new BinaryReader(memoryStream);

            writer.Write((byte)0x46);
            writer.Write((byte)0x6b);
            writer.Write(Range);
            writer.Write(Track);

            // The rewind is required: after the writes, Position sits at the end, and ReadByte
            // there would throw EndOfStreamException instead of copying the payload.
            memoryStream.Position = 0;

            // The two extra bytes stay zero after the copy. With Range and Track written, the
            // stream holds 4 bytes, so the buffer is 6 bytes long and indexes 4 and 5 are 0 when
            // it reaches AppendCrc.
            byte[] bytSendBuf = new byte[memoryStream.Length + 2];

            for (int i = 0; i < memoryStream.Length; i++)
            {
                bytSendBuf[i] = reader.ReadByte();
            }
            return StandardCrcHelper.AppendCrc(bytSendBuf);
        }

        internal byte[] CreateSetMeasureCurrentChannelFrame(byte Range, byte Track)
        {
            MemoryStream memoryStream = new MemoryStream();
            BinaryWriter writer = new BinaryWriter(memoryStream);
            BinaryReader reader = new BinaryReader(memoryStream);

            writer.Write((byte)0x46);
            writer.Write((byte)0x6C);
            writer.Write(Range);
            writer.Write(Track);

            memoryStream.Position = 0;

            byte[] bytSendBuf = new byte[memoryStream.Length + 2];

            for (int i = 0; i < memoryStream.Length; i++)
            {
                bytSendBuf[i] = reader.ReadByte();
            }
            return StandardCrcHelper.AppendCrc(bytSendBuf);
        }

        internal byte[] CreateMakeMeasuresVoltageCurrentFrame()
        {
            MemoryStream memoryStream = new MemoryStream();
            BinaryWriter writer = new BinaryWriter(memoryStream);
            BinaryReader reader = new BinaryReader(memoryStream);

            writer.Write((byte)0x46);
            // There are no arguments, so the stream holds 2 bytes and a 4-byte buffer, ending in
            // two zeros, goes to AppendCrc.
            writer.Write((byte)0x65);

            memoryStream.Position = 0;

            byte[] bytSendBuf = new byte[memoryStream.Length + 2];

            for (int i = 0; i < memoryStream.Length; i++)
            {
                bytSendBuf[i] = reader.ReadByte();
            }
            return StandardCrcHelper.AppendCrc(bytSendBuf);
        }

        internal byte[] CreateMakeMeasuresResistanceFrame()
        {
            MemoryStream memoryStream = new MemoryStream();
            BinaryWriter writer = new BinaryWriter(memoryStream);
            BinaryReader reader = new BinaryReader(memoryStream);

            writer.Write((byte)0x46);
            writer.Write((byte)0x66);

            memoryStream.Position = 0;

            byte[] bytSendBuf = new byte[memoryStream.Length + 2];

            for (int i = 0; i < memoryStream.Length; i++)
            {
                bytSendBuf[i] = reader.ReadByte();
            }
            return StandardCrcHelper.AppendCrc(bytSendBuf);
        }

        internal byte[] CreateSetHVFrame(ushort voltage, bool trim)
        {
            MemoryStream memoryStream = new MemoryStream();
            BinaryWriter writer = new BinaryWriter(memoryStream);
            BinaryReader reader = new BinaryReader(memoryStream);

            writer.Write((byte)0x46);
            writer.Write((byte)0x6d);
            // BinaryWriter writes the ushort little-endian. For example, voltage 1000 (0x03E8)
            // becomes E8 03, so the payload is 46 6D E8 03 followed by the trim byte: 5 bytes, or
            // 7 with the two spare bytes.
            writer.Write(voltage);

            // trim is written as a single byte, 1 for true and 0 for false.
            if (trim)
            {
                writer.Write((byte)1);
            }
            else
            {
                writer.Write((byte)0);
            }
            memoryStream.Position = 0;

            byte[] bytSendBuf = new byte[memoryStream.Length + 2];

            for (int i = 0; i < memoryStream.Length; i++)
            {
                bytSendBuf[i] = reader.ReadByte();
            }
            return StandardCrcHelper.AppendCrc(bytSendBuf);
        }

        internal byte[] CreateResetRelaysFrame()
        {
            MemoryStream memoryStream = new MemoryStream();
            BinaryWriter writer = new BinaryWriter(memoryStream);
            BinaryReader reader = new BinaryReader(memoryStream);

            writer.Write((byte)0x46);
            writer.Write((byte)0x6e);

            memoryStream.Position = 0;

            byte[] bytSendBuf = new byte[memoryStream.Length + 2];

            for (int i = 0; i < memoryStream.Length; i++)
            {
                bytSendBuf[i] = reader.ReadByte();
            }
            return StandardCrcHelper.AppendCrc(bytSendBuf);
        }

        internal byte[] CreateSetRcontGeneratorFrame(byte state)
        {
            MemoryStream memoryStream = new MemoryStream();
            BinaryWriter writer = new BinaryWriter(memoryStream);
            BinaryReader reader = new BinaryReader(memoryStream);

            writer.Write((byte)0x46);
            writer.Write((byte)0x67);
            // state is written unchanged, and any byte value is accepted.
            writer.Write(state);

            memoryStream.Position = 0;

            byte[] bytSendBuf = new byte[memoryStream.Length + 2];

            for (int i = 0; i < memoryStream.Length; i++)
            {
                bytSendBuf[i] = reader.ReadByte();
            }
            return StandardCrcHelper.AppendCrc(bytSendBuf);
        }

        internal byte[] CreateReloadCoefficientsInRAMFrame()
        {
            MemoryStream memoryStream = new MemoryStream();
            BinaryWriter writer = new BinaryWriter(memoryStream);
            BinaryReader reader = new BinaryReader(memoryStream);

            writer.Write((byte)0x46);
            writer.Write((byte)0x68);
            // This third byte is fixed rather than a parameter, giving 3 payload bytes and a
            // 5-byte buffer.
            writer.Write((byte)0x01);

            memoryStream.Position = 0;

            byte[] bytSendBuf = new byte[memoryStream.Length + 2];

            for (int i = 0; i < memoryStream.Length; i++)
            {
                bytSendBuf[i] = reader.ReadByte();
            }
            return StandardCrcHelper.AppendCrc(bytSendBuf);
        }

        internal byte[] CreateEnterCalibrationFrame()
        {
            // The frame is built as a literal without the stream copy or the two spare bytes, so
            // AppendCrc receives exactly these 4 bytes.
            return StandardCrcHelper.AppendCrc(new byte[] { 0x46, 0x4A, 0x00, 0x00 });
        }

        internal byte[] CreateGetTemperatureDegreesFrame()
        {
            // Unlike every other frame in this builder, this one starts with 0x66 and carries 5
            // bytes, all passed to AppendCrc as written.
            return StandardCrcHelper.AppendCrc(new byte[] { 0x66, 0x43, 0x00, 0x00, 0x00 });
        }
    }
}
