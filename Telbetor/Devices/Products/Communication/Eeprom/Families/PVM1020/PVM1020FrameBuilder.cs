/*
 * Builds PVM1020 command frames as byte arrays. Most frames are an opcode byte, an argument and
 * zero padding, passed to StandardCrcHelper.AppendCrc. The builder keeps no state.
 * PVM1020SerialPortCommunication calls these methods and sends each result with the reply length
 * it expects. The reset-settings frame is the exception: it goes through the base
 * ResultFrameCreator and is virtual.
 */
using Telbetor.Devices.Eeprom;
using Telbetor.Devices.Products.Communication.Eeprom.Families.PVM1020.Enums;
using Telbetor.Security;

namespace Telbetor.Devices.Products.Communication.Eeprom.Families.PVM1020
{
    public class PVM1020FrameBuilder : EepromDeviceFrameBuilder
    {
        #region Constructors

        public PVM1020FrameBuilder()
        {
        }
        #endregion

        #region Endpoint specific frame write functions
        internal byte[] CreateSetChannelFrame(byte channel)
        {
            // The channel number is byte 1, followed by two zero bytes. The CRC is appended after
            // these four bytes.
            return StandardCrcHelper.AppendCrc(new byte[] { 0x58, channel, 0x00, 0x00 });
        }

        public virtual byte[] CreateResetSettingsFrame()
        {
            // Only the opcode and sub-command are passed here, and the base builder shapes the
            // rest. CreateResetSetupFrame starts with the same two bytes but adds its own padding.
            return ResultFrameCreator(new byte[] { 0x4B, 0x02});

        }

        internal byte[] CreateMeasureNoScaleFrame(byte ranges)
        {
            return StandardCrcHelper.AppendCrc(new byte[] { 0x41, ranges, 0x00, 0x00 });
        }

        internal byte[] CreateMeasureScaleFrame(byte ranges)
        {
            return StandardCrcHelper.AppendCrc(new byte[] { 0x42, ranges, 0x00, 0x00 });
        }

        /// <summary>
        /// Three commands share opcode 0x4B and differ only in the second byte: 0x01 here, 0x02 for
        /// setup and 0x03 for critical errors.
        /// </summary>
        internal byte[] CreateResetDiagnosticTimersFrame()
        {
            return StandardCrcHelper.AppendCrc(new byte[] { 0x4B, 0x01, 0x00, 0x00 });
        }

        internal byte[] CreateResetSetupFrame()
        {
            return StandardCrcHelper.AppendCrc(new byte[] { 0x4B, 0x02, 0x00, 0x00 });
        }

        internal byte[] CreateClearCriticalErrorsFrame()
        {
            return StandardCrcHelper.AppendCrc(new byte[] { 0x4B, 0x03, 0x00, 0x00 });
        }

        /// <summary>
        /// The two read frames have three bytes before the CRC, one fewer than the other commands.
        /// </summary>
        internal byte[] CreateReadServiceCountersFrame()
        {
            return StandardCrcHelper.AppendCrc(new byte[] { 0x63, 0x00, 0x00 });
        }

        internal byte[] CreateReadCriticalErrorsFrame()
        {
            return StandardCrcHelper.AppendCrc(new byte[] { 0x65, 0x00, 0x00 });
        }

        /// <summary>
        /// The address is split low byte first. For example, 0x0102 becomes 0x6F, 0x02, 0x01, 0x00,
        /// 0x00 before the CRC.
        /// </summary>
        internal byte[] CreateReadAdditionalParameteresFrame(ushort address )
        {
            return StandardCrcHelper.AppendCrc(new byte[]
                {
                    0x6F,
                    (byte)(address & 0xFF),
                    (byte)(address >> 8),
                    0x00,
                    0x00
                });
        }
        #endregion

    }
}
