/*
 * Builds request frames for the device's serial protocol. Each method lays out a short byte array
 * with a fixed command byte first. The two measurement frames and the adjustment-mode frame go
 * through StandardCrcHelper.AppendCrc. The EEPROM read frame goes through the inherited
 * ResultFrameCreator for final framing.
 */
using System;
using Telbetor.Devices.Eeprom;
using Telbetor.Devices.Products.Communication.Eeprom.Families.IRM1.Serial.Enums;
using Telbetor.IO.SerialCommunication;
using Telbetor.Security;



namespace Telbetor.Devices.Products.Communication.Eeprom.Families.IRM1.Serial
{
    /// <summary>
    /// Klasa odpowiedzialna za tworzenie poprawnych ramek wysyłanych komunikatów według protokołu.
    /// </summary>
    public class IRM1FrameBuilder : EepromDeviceFrameBuilder
    {
        internal byte[] CreateSetAdjustmentMode()
        {
            // The arguments after the command byte are fixed, and the checksum is computed over
            // all four bytes.
            return StandardCrcHelper.AppendCrc(new byte[] { 0x4D, 0x02, 0x00, 0x00 });
        }

        internal byte[] CreateMeasureNoScaleFrame(byte channel)
        {
            // The channel byte is passed through unchecked, so any value 0 to 255 goes out as
            // given.
            return StandardCrcHelper.AppendCrc(new byte[] { 0x41, channel, 0x00, 0x00 });
        }

        internal byte[] CreateMeasureScaleFrame(byte channel)
        {
            return StandardCrcHelper.AppendCrc(new byte[] { 0x42, channel, 0x00, 0x00 });
        }

        public override byte[] CreateReadEepromFrame(UInt16 address)
        {
            // The address is split low byte first: address 0x0102 gives the bytes 0x4F, 0x02,
            // 0x01.
            var frame = new[] { (byte)0x4F, (byte)(address & 0x00FF), (byte)((address & 0xFF00) >> 8) };
            return ResultFrameCreator(frame);
        }
    }
}
