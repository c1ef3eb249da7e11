/*
 * Extends the MIC2511 board frame builder with PVM1530 command frames. Each method builds a
 * payload that starts with an ASCII command letter and wraps it with the inherited
 * ResultFrameCreator.
 */
using Telbetor.Devices.Products.Communication.Eeprom.Families.MIC2511.MeasBoard;

namespace Telbetor.Devices.Products.Communication.Eeprom.Families.PVM1530.MeasBoard
{
    public class PVM1530MeasBoardFrameBuilder : MIC2511MeasBoardFrameBuilder
    {
        public byte[] CreateReloadFirmwareAfterUpgradeFrame()
        {
            var frameData = new byte[] { (byte)'Z' };
            return ResultFrameCreator(frameData);
        }

        public override byte[] CreateUpgradeSendPageFrame(ushort pageNumber, byte[] packet)
        {
            // The payload is the 'l' command byte followed by the packet bytes copied unchanged.
            var frameData = new byte[1 + packet.Length];

            frameData[0] = (byte)'l';
            Array.Copy(packet, 0, frameData, 1, packet.Length);

            return ResultFrameCreator(frameData);
        }

        public override byte[] CreateSetLastCalibrationTimeFrame(ushort daysFrom2000)
        {
            var frameData = new byte[3];

            frameData[0] = (byte)'L';
            // The day count is split low byte first. For example, 0x1234 becomes 0x34 then 0x12.
            frameData[1] = (byte)(daysFrom2000 & 0xFF);
            frameData[2] = (byte)((daysFrom2000 >> 8) & 0xFF);

            return ResultFrameCreator(frameData);
        }

        public byte[] CreateRevertToPreviousFirmwareFrame()
        {
            // This command is two bytes, 'R' then 'o', unlike the single-letter commands above.
            var frameData = new byte[] { (byte)'R', (byte)'o' };
            return ResultFrameCreator(frameData);
        }
    }
}
