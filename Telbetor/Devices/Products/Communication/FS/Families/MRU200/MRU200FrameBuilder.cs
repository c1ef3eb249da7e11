/*
 * Builds byte frames for device commands, each returned as the result of
 * StandardCrcHelper.AppendCrc. The frames that take parameters all follow one pattern. They write
 * a placeholder first byte, a command prefix, the parameters and two zero bytes into a
 * MemoryStream through a BinaryWriter. They then read the bytes back and overwrite the first byte
 * with the frame length minus three before the CRC helper is applied. The fixed frames are literal
 * arrays that already follow the same length rule, for example 6 bytes with first byte 3, or 5
 * bytes with first byte 2. The class declares no fields, and each method allocates its own stream
 * and array, so calls don't depend on one another's order.
 */
using System;
using System.IO;
using Telbetor.Security;

namespace Telbetor.Devices.Products.Communication.FS.Families.MRU200
{
    public class MRU200FrameBuilder : FSDeviceFrameBuilder
    {
        /// <summary>
        /// Seven bytes are written (placeholder, two command bytes, mode, count and two zero
        /// bytes), so the length byte becomes 7 - 3 = 4, which matches the placeholder.
        /// </summary>
        internal byte[] CreateMeasureIntegratorFrame(byte mode, byte count)
        {
            var ms = new MemoryStream();
            var bw = new BinaryWriter(ms);
            var br = new BinaryReader(ms);

            bw.Write((byte)0x04);
            bw.Write((byte)0x4B); // K
            bw.Write((byte)0x63); // 'c'
            bw.Write(mode);
            bw.Write(count);
            bw.Write((ushort)0x0000);

            // The writer leaves the position at the end of the stream; without rewinding,
            // ReadBytes would return an empty array and frame[0] would throw
            // IndexOutOfRangeException.
            ms.Position = 0;
            var frame = br.ReadBytes((Int32)ms.Length);
            // The count excludes the length byte itself and the two trailing zero bytes, so an
            // n-byte frame records n - 3; the cast keeps only the low 8 bits.
            frame[0] = (byte)(frame.Length - 3);
            return StandardCrcHelper.AppendCrc(frame);
        }

        /// <summary>
        /// BinaryWriter writes each Single as 4 little-endian IEEE 754 bytes, so the frame is 1 + 2
        /// + 4 + 4 + 1 + 2 = 14 bytes and the length byte is 11 (0x0B).
        /// </summary>
        internal byte[] CreateSterringGeneratorFrame(Single voltage, Single current, byte mode)
        {
            var ms = new MemoryStream();
            var bw = new BinaryWriter(ms);
            var br = new BinaryReader(ms);

            bw.Write((byte)0x0B);
            bw.Write((byte)0x4B); // K
            bw.Write((byte)0x7A); // 'z'
            bw.Write(voltage);
            bw.Write(current);
            bw.Write(mode);
            bw.Write((ushort)0x0000);

            ms.Position = 0;
            var frame = br.ReadBytes((Int32)ms.Length);
            frame[0] = (byte)(frame.Length - 3);

            return StandardCrcHelper.AppendCrc(frame);
        }

        /// <summary>
        /// This overload sends the prefix 0x4B 0x69 with three 4-byte floats; the other
        /// CreateMeasureImpactFrame sends 0x40 0x69 with enum parameters. Here 18 bytes give a
        /// length byte of 15 (0x0F).
        /// </summary>
        internal byte[] CreateMeasureImpactFrame(byte range, float rising, float falling, Single soft)
        {
            var ms = new MemoryStream();
            var bw = new BinaryWriter(ms);
            var br = new BinaryReader(ms);

            bw.Write((byte)0x0F);
            bw.Write((byte)0x4B); // K
            bw.Write((byte)0x69); // 'i'
            bw.Write(range);
            bw.Write(rising);
            bw.Write(falling);
            bw.Write(soft);
            bw.Write((ushort)0x0000);

            ms.Position = 0;
            var frame = br.ReadBytes((Int32)ms.Length);
            frame[0] = (byte)(frame.Length - 3);

            return StandardCrcHelper.AppendCrc(frame);
        }

        /// <summary>
        /// The fourth byte, 0x32, is the same as the command byte written by
        /// CreateMeasureRe2PFrame.
        /// </summary>
        internal byte[] CreateRe2PPreMeasureFrame()
        {
            return StandardCrcHelper.AppendCrc(new byte[]
            {
                0x03, 0x40, 0x50, 0x32, 0x00, 0x00
            });
        }

        internal byte[] CreateMeasureRe2PFrame(FrequencyEnum frequency, Double autoZeroValue, Boolean autoZeroEnable)
        {
            var ms = new MemoryStream();
            var bw = new BinaryWriter(ms);
            var br = new BinaryReader(ms);

            // The placeholder 0 is always replaced. With the 8-byte Double, 16 bytes are written,
            // so the length byte becomes 13.
            bw.Write((byte)0x00);
            bw.Write((byte)0x40);
            bw.Write((byte)0x32);
            // The frequency is sent high byte first; an enum value of 0x0123 would give 0x01 and
            // then 0x23, and bits above 15 are dropped.
            bw.Write((byte)((int)frequency >> 8));
            bw.Write((byte)((int)frequency & 0xff));
            bw.Write(autoZeroValue);
            // The flag takes one byte, 1 for true and 0 for false.
            bw.Write((byte)(autoZeroEnable ? 1 : 0));
            bw.Write((ushort)0x0000);

            ms.Position = 0;
            var frame = br.ReadBytes((Int32)ms.Length);
            frame[0] = (byte)(frame.Length - 3);

            return StandardCrcHelper.AppendCrc(frame);
        }

        internal byte[] CrateMeasureAutoZeroFrame()
        {
            return StandardCrcHelper.AppendCrc(new byte[]
            {
                0x02, 0x40, 0x61, 0x00, 0x00
            });
        }

        /// <summary>
        /// The fourth byte, 0x33, is the same as the command byte of CreateMeasureRe3PFrame.
        /// </summary>
        internal byte[] CreateRe3PPreMeasureFrame()
        {
            return StandardCrcHelper.AppendCrc(new byte[]
            {
                0x03, 0x40, 0x50, 0x33, 0x00, 0x00
            });
        }

        /// <summary>
        /// Eight bytes give a length byte of 5. The voltage enum is cast to byte, so only the low 8
        /// bits of its value are sent.
        /// </summary>
        internal byte[] CreateMeasureRe3PFrame(FrequencyEnum frequency, VoltateEnum voltage)
        {
            var ms = new MemoryStream();
            var bw = new BinaryWriter(ms);
            var br = new BinaryReader(ms);

            bw.Write((byte)0x05);
            bw.Write((byte)0x40);
            bw.Write((byte)0x33);
            bw.Write((byte)((int)frequency >> 8));
            bw.Write((byte)((int)frequency & 0xff));
            bw.Write((byte)voltage);
            bw.Write((ushort)0x0000);

            ms.Position = 0;
            var frame = br.ReadBytes((Int32)ms.Length);
            frame[0] = (byte)(frame.Length - 3);

            return StandardCrcHelper.AppendCrc(frame);
        }

        /// <summary>
        /// The fourth byte, 0x34, is the same as the command byte of CreateMeasureRe4PFrame.
        /// </summary>
        internal byte[] CreateRe4PPreMeasureFrame()
        {
            return StandardCrcHelper.AppendCrc(new byte[]
            {
                0x03, 0x40, 0x50, 0x34, 0x00, 0x00
            });
        }

        /// <summary>
        /// This matches CreateMeasureRe3PFrame except for the command byte 0x34.
        /// </summary>
        internal byte[] CreateMeasureRe4PFrame(FrequencyEnum frequency, VoltateEnum voltage)
        {
            var ms = new MemoryStream();
            var bw = new BinaryWriter(ms);
            var br = new BinaryReader(ms);

            bw.Write((byte)0x05);
            bw.Write((byte)0x40);
            bw.Write((byte)0x34);
            bw.Write((byte)((int)frequency >> 8));
            bw.Write((byte)((int)frequency & 0xff));
            bw.Write((byte)voltage);
            bw.Write((ushort)0x0000);

            ms.Position = 0;
            var frame = br.ReadBytes((Int32)ms.Length);
            frame[0] = (byte)(frame.Length - 3);

            return StandardCrcHelper.AppendCrc(frame);
        }

        internal byte[] CreateRe3PClampsPreMeasureFrame()
        {
            return StandardCrcHelper.AppendCrc(new byte[]
            {
                0x03, 0x40, 0x50, 0x63, 0x00, 0x00
            });
        }

        /// <summary>
        /// BinaryWriter.Write(byte[]) adds no length prefix. The clamp name is therefore exactly
        /// four bytes, "C3" plus two NULs, followed by a zero byte and an 8-byte Double. That makes
        /// 21 bytes and a length byte of 18 (0x12).
        /// </summary>
        internal byte[] CreateMeasureRe3PCFrame(FrequencyEnum frequency, VoltateEnum voltage, Double clampCalibration)
        {
            var ms = new MemoryStream();
            var bw = new BinaryWriter(ms);
            var br = new BinaryReader(ms);

            bw.Write((byte)0x12);
            bw.Write((byte)0x40);
            bw.Write((byte)0x43);
            bw.Write((byte)((int)frequency >> 8));
            bw.Write((byte)((int)frequency & 0xff));
            bw.Write((byte)voltage);
            bw.Write(System.Text.Encoding.ASCII.GetBytes("C3" + '\x00' + '\x00'));
            bw.Write((byte)0);
            bw.Write(clampCalibration);
            bw.Write((ushort)0x0000);

            ms.Position = 0;
            var frame = br.ReadBytes((Int32)ms.Length);
            frame[0] = (byte)(frame.Length - 3);

            return StandardCrcHelper.AppendCrc(frame);
        }

        internal byte[] CreateRe2ClampsPreMeasureFrame()
        {
            return StandardCrcHelper.AppendCrc(new byte[]
            {
                0x03, 0x40, 0x50, 0x44, 0x00, 0x00
            });
        }

        /// <summary>
        /// This method writes the frequency as a ushort in BinaryWriter's little-endian order, low
        /// byte first; 0x0123 would go out as 0x23 and then 0x01. The 15 bytes give a length byte
        /// of 12.
        /// </summary>
        internal byte[] CreateMeasureRe2CFrame(FrequencyEnum frequency, Double clampsCalibration)
        {
            var ms = new MemoryStream();
            var bw = new BinaryWriter(ms);
            var br = new BinaryReader(ms);

            bw.Write((byte)0x0C);
            bw.Write((byte)0x40);
            bw.Write((byte)0x64);
            bw.Write((ushort)frequency);
            bw.Write(clampsCalibration);
            bw.Write((ushort)0x0000);

            ms.Position = 0;
            var frame = br.ReadBytes((Int32)ms.Length);
            frame[0] = (byte)(frame.Length - 3);

            return StandardCrcHelper.AppendCrc(frame);
        }

        internal byte[] CreateReImpactPreMeasureFrame()
        {
            return StandardCrcHelper.AppendCrc(new byte[]
            {
                0x03, 0x40, 0x50, 0x69, 0x00, 0x00
            });
        }

        /// <summary>
        /// Eight bytes are written, so the 0x08 placeholder is replaced by 5.
        /// </summary>
        internal byte[] CreateMeasureImpactFrame(FrequencyEnum frequency, RiseTimeEnum riseTime)
        {
            var ms = new MemoryStream();
            var bw = new BinaryWriter(ms);
            var br = new BinaryReader(ms);

            bw.Write((byte)0x08);
            bw.Write((byte)0x40);
            bw.Write((byte)0x69);
            bw.Write((byte)((int)frequency >> 8));
            bw.Write((byte)((int)frequency & 0xff));
            bw.Write((byte)riseTime);
            bw.Write((ushort)0x0000);

            ms.Position = 0;
            var frame = br.ReadBytes((Int32)ms.Length);
            frame[0] = (byte)(frame.Length - 3);

            return StandardCrcHelper.AppendCrc(frame);
        }

        /// <summary>
        /// Eleven bytes are written for every accepted clamp type, so the 0x0D placeholder becomes
        /// 8.
        /// </summary>
        internal byte[] CreateMeasureCurrentFrame(FrequencyEnum frequency, ClampTypesEnum clampTypes)
        {
            var ms = new MemoryStream();
            var bw = new BinaryWriter(ms);
            var br = new BinaryReader(ms);

            bw.Write((byte)0x0D);
            bw.Write((byte)0x40);
            bw.Write((byte)0x49);
            // Here the frequency is written low byte first.
            bw.Write((byte)((int)frequency & 0xff));
            bw.Write((byte)((int)frequency >> 8));
            // Each listed clamp type is sent as exactly four ASCII bytes, with shorter names
            // padded with NUL, so the frame size doesn't depend on the type.
            switch (clampTypes)
            {
                case ClampTypesEnum.C3:
                    bw.Write(System.Text.Encoding.ASCII.GetBytes("C3" + '\x00' + '\x00'));
                    break;
                case ClampTypesEnum.CH_V:
                    bw.Write(System.Text.Encoding.ASCII.GetBytes("CH-V"));
                    break;
                case ClampTypesEnum.ERP1:
                    bw.Write(System.Text.Encoding.ASCII.GetBytes("ERP1"));
                    break;
                case ClampTypesEnum.F:
                    bw.Write(System.Text.Encoding.ASCII.GetBytes("F" + '\x00' + '\x00' + '\x00'));
                    break;
                case ClampTypesEnum.FS:
                    bw.Write(System.Text.Encoding.ASCII.GetBytes("FS" + '\x00' + '\x00'));
                    break;
                case ClampTypesEnum.FSX:
                    bw.Write(System.Text.Encoding.ASCII.GetBytes("FSX" + '\x00'));
                    break;
                // Any other enum value throws InvalidDataException, and no frame is returned.
                default:
                    throw new InvalidDataException();
            }
            bw.Write((ushort)0x0000);

            ms.Position = 0;
            var frame = br.ReadBytes((Int32)ms.Length);
            frame[0] = (byte)(frame.Length - 3);

            return StandardCrcHelper.AppendCrc(frame);
        }

        internal byte[] CreatePreResistivityMeasureFrame()
        {
            return StandardCrcHelper.AppendCrc(new byte[]
            {
                0x03, 0x40, 0x50, 0x52, 0x00, 0x00
            });
        }

        /// <summary>
        /// Eight bytes are written, so the 0x0D placeholder becomes 5.
        /// </summary>
        internal byte[] CreateResistivityMeasureFrame(FrequencyEnum frequency, Int32 length)
        {
            var ms = new MemoryStream();
            var bw = new BinaryWriter(ms);
            var br = new BinaryReader(ms);

            bw.Write((byte)0x0D);
            bw.Write((byte)0x40);
            bw.Write((byte)0x52);
            bw.Write((byte)((int)frequency >> 8));
            bw.Write((byte)((int)frequency & 0xff));
            // The byte cast keeps only the low 8 bits of length, so 300 is sent as 44 (300 - 256).
            bw.Write((byte)length);
            bw.Write((ushort)0x0000);

            ms.Position = 0;
            var frame = br.ReadBytes((Int32)ms.Length);
            frame[0] = (byte)(frame.Length - 3);

            return StandardCrcHelper.AppendCrc(frame);
        }

        internal byte[] CreateClampsCalibrationFrame()
        {
            return StandardCrcHelper.AppendCrc(new byte[]
            {
                0x02, 0x40, 0x70, 0x00, 0x00
            });
        }

        /// <summary>
        /// The channel mask and mode are copied unchanged; seven bytes give a length byte of 4.
        /// </summary>
        internal byte[] CreateMeasureAdcInternalFrame(byte adcChannelMask, byte mode)
        {
           
            var ms = new MemoryStream();
            var bw = new BinaryWriter(ms);
            var br = new BinaryReader(ms);

            bw.Write((byte)0x04);
            bw.Write((byte)0x4B); // K
            bw.Write((byte)0x72); // 'r'
            bw.Write(adcChannelMask);
            bw.Write(mode);
            bw.Write((ushort)0x0000);

            ms.Position = 0;
            var frame = br.ReadBytes((Int32)ms.Length);
            frame[0] = (byte)(frame.Length - 3);
            return StandardCrcHelper.AppendCrc(frame);
        }
    }
}
