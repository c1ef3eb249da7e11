/*
 * Builds the byte frames sent to the meter. Each frame starts with a one-character command code,
 * then carries fixed-size parameters, and ends with two bytes handed to
 * StandardCrcHelper.AppendCrc. Fixed frames are array literals with two trailing zero bytes.
 * Frames with multi-byte values are written through a BinaryWriter onto a MemoryStream, copied
 * into an array two bytes longer than the payload, and that array is passed to AppendCrc. The
 * methods keep no state between calls.
 */
using Telbetor.Devices.Products.Communication.Eeprom.Families.PAT.Enums;
using Telbetor.Devices.Products.Communication.Eeprom.Families.PAT.PAT8XX.PAT815.Enums;
using Telbetor.Security;
using System;
using System.IO;

namespace Telbetor.Devices.Products.Communication.Eeprom.Families.PAT.PAT8XX.PAT815
{
    public class PAT815FrameBuilder : PATFrameBuilder
    {
        #region Комманды протокола

        public override byte[] CreateIdentificationFrame()
        {
            // The frame is the command byte followed by two zero bytes for the checksum, three
            // bytes in all; the status, get, start and stop frames below have the same shape.
            return StandardCrcHelper.AppendCrc(new byte[]
            {
                (byte)'W', 0x00, 0x00
            });
        }

        internal byte[] CreateEnterModeFrame(MeterModeEnum meterMode)
        {
            // The mode enum is narrowed to one byte, so only the low eight bits of its value reach
            // the frame.
            return StandardCrcHelper.AppendCrc(new byte[]
            {
                (byte)'x', (byte)meterMode, 0x00, 0x00
            });
        }

        internal override byte[] CreateSetHVGenerator(byte Voltage)
        {
            // The writer and the reader share this one stream: the writer fills it, then Position
            // is rewound so the reader can copy the same bytes out.
            MemoryStream packet = new MemoryStream();
            BinaryWriter bw = new BinaryWriter(packet);
            BinaryReader read = new BinaryReader(packet);

            bw.Write((byte)'U');
            bw.Write(Voltage);
            // The payload is three bytes ('U', voltage and a constant 0xFF), so the finished frame
            // is five bytes.
            bw.Write((byte)0xFF);
            // Without this rewind, ReadByte would start at the end of the stream and throw
            // EndOfStreamException.
            packet.Position = 0;
            // Sized two bytes past the payload so that the same array holds the payload and the
            // checksum bytes given to AppendCrc.
            byte[] frame = new byte[packet.Length + 2];
            for (int i = 0; i < packet.Length; i++)
            {
                frame[i] = read.ReadByte();
            }
            StandardCrcHelper.AppendCrc(frame);

            return frame;
        }

        internal byte[] CreateSetFlashHvGenerator(byte voltage, byte pwm)
        {
            // A pwm value above 100 throws ArgumentOutOfRangeException before any frame is built.
            if (pwm > 100 || voltage > 5000d)
            {
                throw new ArgumentOutOfRangeException();
            }

            var frame = new byte[] { (byte)'U', voltage, pwm, 0x00, 0x00 };
            StandardCrcHelper.AppendCrc(frame);
            return frame;
        }

        internal byte[] CreateGeneratorFrame(ushort value)
        {
            MemoryStream packet = new MemoryStream();
            BinaryWriter bw = new BinaryWriter(packet);
            BinaryReader read = new BinaryReader(packet);

            bw.Write((byte)'I');
            // BinaryWriter writes the ushort little-endian, so value 0x1234 follows 'I' as 0x34
            // then 0x12, giving a five-byte frame.
            bw.Write(value);
            packet.Position = 0;
            byte[] frame = new byte[packet.Length + 2];
            for (int i = 0; i < packet.Length; i++)
            {
                frame[i] = read.ReadByte();
            }
            StandardCrcHelper.AppendCrc(frame);

            return frame;
        }

        internal byte[] CreateMeasureUbReIaTaFrame(RcdMeasureTypeEnum measureType, CurrentRcd current, MultiplierCurrentRcd multiplier, float resistance, bool generateTestRcd)
        {
            MemoryStream packet = new MemoryStream();
            BinaryWriter bw = new BinaryWriter(packet);
            BinaryReader read = new BinaryReader(packet);

            // A 100 mA current is accepted only with the ta measurement, which uses its own fixed
            // layout; any other measurement type with 100 mA throws below.
            if (current == CurrentRcd.Value100mA && measureType == RcdMeasureTypeEnum.ta)
            {
                bw.Write((byte)'P');
                bw.Write((byte)10);
                bw.Write((byte)(0x00 | 0xA4));
                bw.Write((byte)0x08);
                bw.Write((byte)'W');
                // The float goes out as four little-endian IEEE 754 bytes, making a nine-byte
                // payload: 'P', 10, 0xA4, 0x08, 'W' and the resistance.
                bw.Write(resistance);
            }
            else
            {
                if (current == CurrentRcd.Value100mA)
                {
                    throw new ArgumentOutOfRangeException();
                }

                byte measureTypeTemp = (byte)measureType;
                byte multiplierTemp = (byte)multiplier;
                byte currenTemp = (byte)current;
                bw.Write((byte)'P');
                bw.Write((byte)10);
                // The third byte is 0xA5 when a test RCD is generated and zero otherwise.
                if (generateTestRcd)
                {
                    bw.Write((byte)(0x00 | 0xA5));
                }
                else
                {
                    bw.Write((byte)0x00);
                }
                // modeByte packs the measurement type into bits 7-6, a constant bit 4, the
                // multiplier into bits 3-2 and the current into bits 1-0. For example, type 1,
                // multiplier 2 and current 3 give 0x40 | 0x10 | 0x08 | 0x03 = 0x5B. Multiplier or
                // current values above 3 spill into the neighbouring fields, and type values above
                // 3 lose their high bits in the byte cast.
                byte modeByte = 0x00;
                byte wantedByteOne = 0x00;
                modeByte |= (byte)(measureTypeTemp << 6);
                modeByte |= 0x10;
                modeByte |= (byte)(multiplierTemp << 2);
                modeByte |= currenTemp;
                bw.Write(wantedByteOne);
                bw.Write(modeByte);
                // For UbRe without a test RCD, four 0xFF bytes replace the resistance. Both
                // branches therefore keep a nine-byte payload and an eleven-byte frame.
                if (measureType == RcdMeasureTypeEnum.UbRe && !generateTestRcd)
                {
                    bw.Write(UInt32.MaxValue);
                }
                else
                {
                    bw.Write(resistance);
                }
            }

            packet.Position = 0;
            byte[] frame = new byte[packet.Length + 2];
            for (int i = 0; i < packet.Length; i++)
            {
                frame[i] = read.ReadByte();
            }
            StandardCrcHelper.AppendCrc(frame);

            return frame;
        }

        /// <summary>
        /// Same layout and rules as CreateMeasureUbReIaTaFrame, except that the second byte is 11
        /// instead of 10 and the fixed ta frame uses 0x88 in place of 0x08.
        /// </summary>
        internal byte[] CreateMeasureIecUbReIaTaFrame(RcdMeasureTypeEnum measureType, CurrentRcd current, MultiplierCurrentRcd multiplier, float resistance, bool generateTestRcd)
        {
            MemoryStream packet = new MemoryStream();
            BinaryWriter bw = new BinaryWriter(packet);
            BinaryReader read = new BinaryReader(packet);

            if (current == CurrentRcd.Value100mA && measureType == RcdMeasureTypeEnum.ta)
            {
                bw.Write((byte)'P');
                bw.Write((byte)11);
                bw.Write((byte)(0x00 | 0xA4));
                bw.Write((byte)0x88); // Увеличили частоту дискретизации вдвое, 0x88 - гуд. 
                bw.Write((byte)'W');
                bw.Write(resistance);
            }
            else
            {
                if (current == CurrentRcd.Value100mA)
                {
                    throw new ArgumentOutOfRangeException();
                }

                byte measureTypeTemp = (byte)measureType;
                byte multiplierTemp = (byte)multiplier;
                byte currenTemp = (byte)current;
                bw.Write((byte)'P');
                bw.Write((byte)11);
                if (generateTestRcd)
                {
                    bw.Write((byte)(0x00 | 0xA5));
                }
                else
                {
                    bw.Write((byte)0x00);
                }
                byte modeByte = 0x00;
                byte wantedByteOne = 0x00;
                modeByte |= (byte)(measureTypeTemp << 6);
                modeByte |= 0x10;
                modeByte |= (byte)(multiplierTemp << 2);
                modeByte |= currenTemp;
                bw.Write(wantedByteOne);
                bw.Write(modeByte);
                if (measureType == RcdMeasureTypeEnum.UbRe && !generateTestRcd)
                {
                    bw.Write(UInt32.MaxValue);
                }
                else
                {
                    bw.Write(resistance);
                }
            }

            packet.Position = 0;
            byte[] frame = new byte[packet.Length + 2];
            for (int i = 0; i < packet.Length; i++)
            {
                frame[i] = read.ReadByte();
            }
            StandardCrcHelper.AppendCrc(frame);

            return frame;
        }

        /// <summary>
        /// The payload is 'P', measureType and time, then variant as two little-endian bytes and
        /// reserve as four, nine bytes in all. This is the same size as the measurement frames that
        /// also start with 'P'.
        /// </summary>
        internal byte[] CreateSettingMeasurement(byte measureType, byte time, ushort variant, uint reserve)
        {
            MemoryStream packet = new MemoryStream();
            BinaryWriter bw = new BinaryWriter(packet);
            BinaryReader read = new BinaryReader(packet);

            bw.Write((byte)'P');
            bw.Write(measureType);
            bw.Write(time);
            bw.Write(variant);
            bw.Write(reserve);
            packet.Position = 0;
            byte[] frame = new byte[packet.Length + 2];
            for (int i = 0; i < packet.Length; i++)
            {
                frame[i] = read.ReadByte();
            }
            StandardCrcHelper.AppendCrc(frame);

            return frame;
        }

        internal byte[] CreateCheckStatusFrame()
        {
            return StandardCrcHelper.AppendCrc(new byte[]{
                (byte)'s', 0x00, 0x00
            });
        }

        internal byte[] CreateGetMeasureFrame()
        {
            return StandardCrcHelper.AppendCrc(new byte[]{
                (byte)'e', 0x00, 0x00
            });
        }

        internal byte[] CreateStartMeasureFrame()
        {
            return StandardCrcHelper.AppendCrc(new byte[]{
                (byte)'S', 0x00, 0x00
            });
        }

        /// <summary>
        /// Values are copied as given with no conversion, so each argument must already be
        /// BCD-encoded (for example, minute 45 as 0x45). The frame is nine bytes.
        /// </summary>
        internal byte[] CreateSetRtcFrame(byte yearBcd, byte monthBcd, byte dayBcd, byte hourBcd, byte minuteBcd, byte secondBcd)
        {
            return StandardCrcHelper.AppendCrc(new byte[]{
                (byte)'r',yearBcd, monthBcd, dayBcd, hourBcd,minuteBcd, secondBcd, 0x00, 0x00
            });
        }

        /// <summary>
        /// Same nine-byte layout as the RTC frame, with command 't'.
        /// </summary>
        internal byte[] CreateSetCheckingTimeFrame(byte yearBcd, byte monthBcd, byte dayBcd, byte hourBcd, byte minuteBcd, byte secondBcd)
        {
            return StandardCrcHelper.AppendCrc(new byte[]{
                (byte)'t',yearBcd, monthBcd, dayBcd, hourBcd,minuteBcd, secondBcd, 0x00, 0x00
            });
        }

        internal byte[] CreateSetOneRelayFrame(RelaysEnum relay)
        {
            return StandardCrcHelper.AppendCrc(new byte[]{
                (byte)'n', (byte)relay, 0x00, 0x00
            });
        }

        internal byte[] CreateStopMeasureFrame()
        {
            return StandardCrcHelper.AppendCrc(new byte[]{
                (byte)'h', 0x00, 0x00
            });
        }
        internal byte[] CreateSetAddressMac(MacAddressInterfaceEnum typeInterface, string macAddress)
        {
            // Ten bytes: command, interface, six address bytes and two for AppendCrc.
            byte[] send = new byte[10];
            // Only colons are stripped, so the rest must hold at least twelve hex digits;
            // "01:23:45:67:89:AB" fills bytes 2-7 with 0x01, 0x23, 0x45, 0x67, 0x89 and 0xAB. A
            // null string throws NullReferenceException, a shorter one throws
            // ArgumentOutOfRangeException from Substring, and non-hex text throws FormatException.
            macAddress = macAddress.Replace(":", string.Empty);
            send[0] = (byte)'@';
            send[1] = (byte)typeInterface;
            send[2] = Convert.ToByte(macAddress.Substring(0, 2), 16);
            send[3] = Convert.ToByte(macAddress.Substring(2, 2), 16);
            send[4] = Convert.ToByte(macAddress.Substring(4, 2), 16);
            send[5] = Convert.ToByte(macAddress.Substring(6, 2), 16);
            send[6] = Convert.ToByte(macAddress.Substring(8, 2), 16);
            send[7] = Convert.ToByte(macAddress.Substring(10, 2), 16);
            StandardCrcHelper.AppendCrc(send);
            return send;
        }
        internal byte[] CreateSetCloseTransmitionUi()
        {
            // The command byte here is 0x04, not a printable letter.
            byte[] send = new byte[] { (byte)'\x0004', 0x00, 0x00 };
            StandardCrcHelper.AppendCrc(send);
            return send;
        }

        #endregion
    }
}
