/*
 * Builds the byte frames the MMR650 controller sends to the device, one method per command. Each
 * method puts a command byte first, then any parameters in fixed positions, and fills the rest
 * with zeros. It then passes the array to StandardCrcHelper.AppendCrc. Some methods return what
 * AppendCrc returns and others return the array they passed in. The class keeps no state, so any
 * method can be called in any order. The serial communication layer decides when each frame is
 * sent.
 */
using Telbetor.Devices.Communication.General.ProductVisitors;
using Telbetor.Devices.Eeprom;
using Telbetor.Devices.Products.Communication.Eeprom.Families.MMR650.Enums;
using Telbetor.Security;
using System;

namespace Telbetor.Devices.Products.Communication.Eeprom.Families.MMR650
{
    /// <summary>
    /// Представляет конструктор кадров для MMR650
    /// </summary>
    public class MMR650FrameBuilder : EepromDeviceFrameBuilder
    {
        /// <summary>
        /// Создает фрейм для идентификации прибора
        /// </summary>
        /// <returns></returns>
        public override byte[]? CreateIdentificationFrame()
        {
            // Identification request with no parameters after the command byte; it overrides the
            // base builder and is the only public frame method here.
            return StandardCrcHelper.AppendCrc(new byte[] { 0x57, 0x00, 0x00 });
        }
        internal byte[] CreateStatusFrame()
        {
            byte[] frame = new byte[] { 0x73, 0x00, 0x00 };
            return (StandardCrcHelper.AppendCrc(frame));
        }

        internal byte[] CreateFullStatusFrame()
        {
            byte[] frame = new byte[] { 0x69, 0x00, 0x00 };
            return (StandardCrcHelper.AppendCrc(frame));
        }

        internal byte[] CreateCleanCurrentSourceErrors()
        {
            byte[] frame = new byte[] { 0x66, 0x00, 0x00 };
            StandardCrcHelper.AppendCrc(frame);
            return frame;
        }
        internal byte[] CreateSetMeterMode(byte mode)
        {
            byte[] frame = { 0x78, mode, 0x00, 0x00 };
            StandardCrcHelper.AppendCrc(frame);
            return frame;
        }
        internal byte[] CreateSetVoltageCurrentGain(byte gainId, byte gain)
        {
            // Layout is command, gain selector at byte 1, gain value at byte 2, then zeros.
            byte[] frame = { 0x70, gainId, gain, 0x00, 0x00, 0x00 };
            StandardCrcHelper.AppendCrc(frame);
            return frame;
        }
        internal byte[] CreateSetCurrentRange(byte currentId)
        {
            byte[] frame = { 0x63, currentId, 0x00, 0x00 };
            StandardCrcHelper.AppendCrc(frame);
            return frame;
        }
        internal byte[] CreateStartResistanceMeasurement(byte sampleCount)
        {
            // Sample count goes in byte 2 while byte 1 stays zero; the leading byte is the same
            // one CreateMeasureValue uses.
            byte[] frame = { 0x4D, 0x00, sampleCount, 0x00, 0x00 };
            StandardCrcHelper.AppendCrc(frame);
            return frame;
        }
        internal byte[] CreateStartForwardVoltageCurrentMeasurementFrame(byte sampleCount, byte measurmentType)
        {
            // Measurement type sits in byte 1 and sample count in byte 2; the reverse-direction
            // frame below has the same layout and differs only in its command byte.
            byte[] frame = { 0x44, measurmentType, sampleCount, 0x00, 0x00 };
            StandardCrcHelper.AppendCrc(frame);
            return frame;
        }
        internal byte[] CreateStartReverseVoltageCurrentMeasurementFrame(byte sampleCount, byte measurmentType)
        {
            byte[] frame = { 0x4E, measurmentType, sampleCount, 0x00, 0x00 };
            StandardCrcHelper.AppendCrc(frame);
            return frame;
        }
        internal byte[] CreateStopMeasurmentSequenceFrame()
        {
            byte[] frame = { 0x4F, 0x00, 0x00 };
            return StandardCrcHelper.AppendCrc(frame);
        }
        internal byte[] CreateSetAmplifieresFrame(byte voltageGain, byte currentGain, byte measurmentType)
        {
            // Voltage gain goes at byte 1 and current gain at byte 4, and the measurement type is
            // written twice, at bytes 3 and 6, once beside each gain.
            byte[] frame = { 0x41, voltageGain, 0x00, measurmentType, currentGain, 0x00, measurmentType, 0x00, 0x00 };
            StandardCrcHelper.AppendCrc(frame);
            return frame;
        }
        internal byte[] CreateStartVoltageMeasurment(byte samples)
        {
            byte[] frame = { 0x42, samples, 0x00, 0x00 };
            StandardCrcHelper.AppendCrc(frame);
            return frame;
        }
        internal byte[] CreateChangePWM(UInt16 pwmValue)
        {
            // The 16-bit value is split low byte first, so 0x1234 gives byte 1 = 0x34 and byte 2 =
            // 0x12.
            byte[] frame = { 0x50, (byte)(pwmValue & 0xFF), (byte)(pwmValue >> 8), 0x00, 0x00 };
            StandardCrcHelper.AppendCrc(frame);
            return frame;
        }
        internal byte[] CreateQuickVoltmeterRange(byte voltmeterRange)
        {
            byte[] frame = { 0x75, voltmeterRange, 0x00, 0x00 };
            StandardCrcHelper.AppendCrc(frame);
            return frame;
        }
        internal byte[] CreateStartQuickVoltageMeasurment(byte period)
        {
            byte[] frame = { 0x55, period, 0x00, 0x00 };
            StandardCrcHelper.AppendCrc(frame);
            return frame;
        }
        internal byte[] CreatePrepareMeasurement(byte limitI, byte startI, byte variantNumberOne, byte variantNumberTwo,
            byte variantNumberThree, byte reserveByteNumberOne, byte reserveByteNumberTwo)
        {
            // Layout is command, current limit, start current, three variant bytes, two reserve
            // bytes, then two zeros; positions match the argument order.
            byte[] frame = { 0x53, limitI, startI, variantNumberOne,
            variantNumberTwo, variantNumberThree, reserveByteNumberOne,
            reserveByteNumberTwo, 0x00, 0x00 };

            frame[2] = startI;
            frame[3] = variantNumberOne;
            frame[4] = variantNumberTwo;
            frame[5] = variantNumberThree;
            frame[6] = reserveByteNumberOne;
            frame[7] = reserveByteNumberTwo;
            StandardCrcHelper.AppendCrc(frame);
            return frame;
        }
        internal byte[] CreateStartMeasure()
        {
            byte[] frame = { 0x48, 0x00, 0x00 };
            StandardCrcHelper.AppendCrc(frame);
            return frame;
        }
        internal byte[] CreateStopMeasure()
        {
            byte[] frame = { 0x68, 0x00, 0x00 };
            StandardCrcHelper.AppendCrc(frame);
            return frame;
        }
        internal byte[] CreateMeasureValue()
        {
            // Uses the same leading byte as CreateStartResistanceMeasurement but is one byte
            // shorter and carries no sample count.
            byte[] frame = { 0x4D, 0x00, 0x00, 0x00 };
            StandardCrcHelper.AppendCrc(frame);
            return frame;
        }
        internal byte[] CreateSetAddressMac(MacAddressInterfaceEnum typeInterface, string macAddress)
        {
            byte[] frame = new byte[10];
            // Colons are removed so the address must then be exactly twelve hex digits read in
            // pairs; fewer digits make Substring throw and non-hex characters make Convert.ToByte
            // throw, before any frame is returned.
            macAddress = macAddress.Replace(":", string.Empty);
            frame[0] = 0x40;
            frame[1] = (byte)typeInterface;
            // For "01:23:45:67:89:AB" bytes 2 to 7 become 0x01, 0x23, 0x45, 0x67, 0x89, 0xAB, and
            // bytes 8 and 9 stay zero.
            frame[2] = Convert.ToByte(macAddress.Substring(0, 2), 16);
            frame[3] = Convert.ToByte(macAddress.Substring(2, 2), 16);
            frame[4] = Convert.ToByte(macAddress.Substring(4, 2), 16);
            frame[5] = Convert.ToByte(macAddress.Substring(6, 2), 16);
            frame[6] = Convert.ToByte(macAddress.Substring(8, 2), 16);
            frame[7] = Convert.ToByte(macAddress.Substring(10, 2), 16);
            StandardCrcHelper.AppendCrc(frame);
            return frame;
        }
        internal byte[] CreateSetMeterType(byte meterType)
        {
            // Shares the leading byte with CreateSetAddressMac and puts the fixed value 0x04 where
            // that frame carries the interface type, followed by the meter type.
            byte[] frame = new byte[] { 0x40, 0x04, meterType, 0x00, 0x00 };
            StandardCrcHelper.AppendCrc(frame);
            return frame;
        }
        internal byte[] CreateSetCloseTransmitionUi()
        {
            byte[] frame = new byte[] { 0x04, 0x00, 0x00 };
            StandardCrcHelper.AppendCrc(frame);
            return frame;
        }
        internal byte[] CreateDesibleJtag()
        {
            // An eleven-byte frame whose bytes after the command are all zero.
            byte[] frame = new byte[] { 0x4A, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00 };
            StandardCrcHelper.AppendCrc(frame);
            return frame;
        }
        internal byte[] CreateReadOtherParameters(byte type)
        {
            byte[] frame = { 0x54, type, 0x00, 0x00 };
            StandardCrcHelper.AppendCrc(frame);
            return frame;
        }
        internal byte[] CreateMeasureConnectorTemperature()
        {
            // Same leading byte and length as CreateStartQuickVoltageMeasurment, with the fixed
            // value 0x04 in the byte that frame uses for the period.
            byte[] frame = { 0x55, 0x04, 0x00, 0x00 };
            StandardCrcHelper.AppendCrc(frame);
            return frame;
        }
    }
}
