/*
 * Builds MZC20E command frames as four-byte arrays, each holding a command byte, an argument byte
 * and two zero bytes, and passes each frame to StandardCrcHelper.AppendCrc.
 */
using Telbetor.Devices.Eeprom;
using Telbetor.Security;
using Telbetor.Devices.Products.Communication.Eeprom.Families.MZC20E;

namespace Telbetor.Devices.Products.Communication.Eeprom.Families.MZC20E
{
    public class MZC20EFrameBuilder : EepromDeviceFrameBuilder
    {
        #region internal методы

        internal byte[] CreateMeasureNoScaled(byte rangeId)
        {
            var innerFrame = new byte[] { (byte)0x41, rangeId, 0x00, 0x00 };
            // The return value of AppendCrc is ignored here, so the caller gets the same array
            // that was passed in; CreateResetDiagnosticTimersFrame returns AppendCrc's result
            // instead.
            StandardCrcHelper.AppendCrc(innerFrame);
            return innerFrame;
        }

        internal byte[] CreateMeasureScaled(byte rangeId)
        {
            var innerFrame = new byte[] { (byte)0x42, rangeId, 0x00, 0x00 };
            StandardCrcHelper.AppendCrc(innerFrame);
            return innerFrame;
        }

        internal byte[] CreateResetDiagnosticTimersFrame()
        {
            byte[] innerFrame = { 0x4B, 0x31, 0x00, 0x00 };

            return StandardCrcHelper.AppendCrc(innerFrame);
        }
        #endregion
    }
}
