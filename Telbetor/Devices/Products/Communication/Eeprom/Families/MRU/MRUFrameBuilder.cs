/*
 * Builds command frames for the measurement board as byte arrays, one method per command, with the
 * command letter in byte 0. The internal commands size the buffer with two trailing bytes and pass
 * it to StandardCrcHelper.AppendCrc. The virtual upgrade and reset commands build only the payload
 * and hand it to the inherited ResultFrameCreator, whose result is returned. The upgrade frames
 * cover memory erase, the transfer of one 256-byte page and a closing CRC frame.
 */
using System;

using Telbetor.Devices.Eeprom;
using Telbetor.Security;

namespace Telbetor.Devices.Products.Communication.Eeprom.Families.MRU
{
    public class MRUFrameBuilder : EepromDeviceFrameBuilder
    {
        internal byte[] CreatSetGenerator(byte frequency, byte voltage)
        {
            // The buffer holds the command, frequency and voltage, plus the room that the CRC
            // helper uses.
            var frame = new byte[2 + 2 + 1];
            frame[0] = 0x47; //'G'
            frame[1] = frequency;
            frame[2] = voltage;

            StandardCrcHelper.AppendCrc(frame);  // crc
            return frame;
        }

        internal byte[] CreateResetDiagnosticTimersFrame()
        {
            // This uses 'K' with '1', the same command letter as the reset frames below, but it
            // goes through the CRC helper rather than ResultFrameCreator.
            var frame=new byte[4];
            frame[0] = 0x4B; //'K'
            frame[1] = 0x31;
            // Unlike the other CRC frames, this returns AppendCrc's result rather than the local
            // array.
            return StandardCrcHelper.AppendCrc(frame);
        }

        internal byte[] CreateSetRelay(byte realayId, bool state)
        {
            var frame = new byte[3 + 2];
            frame[0] = 0x50; //'P'
            frame[1] = realayId;
            frame[2] = (byte)(state ? 1 : 0);

            StandardCrcHelper.AppendCrc(frame);  // crc
            return frame;
        }

        /// <summary>
        /// 'A' requests an unscaled measurement and 'B' a scaled one for the same range byte.
        /// </summary>
        internal byte[] CreateMeasureNoScaled(byte rangeId)
        {
            var frame = new byte[2 + 2];
            frame[0] = 0x41; //'A'
            frame[1] = rangeId;

            StandardCrcHelper.AppendCrc(frame);  // crc
            return frame;
        }

        internal byte[] CreateMeasureScaled(byte rangeId)
        {
            var frame = new byte[2 + 2];
            frame[0] = 0x42; //'B'
            frame[1] = rangeId;

            StandardCrcHelper.AppendCrc(frame);  // crc
            return frame;
        }

        /// <summary>
        /// The low battery and charger readings reuse the 'A' command with the fixed range bytes
        /// 0xFE and 0xFD.
        /// </summary>
        internal byte[] CreateMeasureLowBatt()
        {
            var frame = new byte[2 + 2];
            frame[0] = 0x41; //'A'
            frame[1] = 0xFE;

            StandardCrcHelper.AppendCrc(frame);  // crc
            return frame;
        }

        internal byte[] CreateMeasureCharger()
        {
            var frame = new byte[2 + 2];
            frame[0] = 0x41; //'A'
            frame[1] = 0xFD;

            StandardCrcHelper.AppendCrc(frame);  // crc
            return frame;
        }

        internal byte[] CreateUnSetAllRelay()
        {
            var frame = new byte[1 + 2];
            frame[0] = 0x51; //'Q'
            frame[1] = 0;

            StandardCrcHelper.AppendCrc(frame);  // crc
            return frame;
        }


        public virtual byte[] CreateUpgradeEraseMemoryEnterCalibrationModeFrame()
        {
            var eraseMemoryFrame = new byte[1];
            eraseMemoryFrame[0] = 0x65; //'e'
            return ResultFrameCreator(eraseMemoryFrame);
        }
        public virtual byte[] CreateUpgradeSendCrcAndCompleteFrame(ushort crc)
        {
            var sendCrcAndCompleteFrame = new byte[3];
            sendCrcAndCompleteFrame[0] = 0x5a; //'Z'
            // The CRC goes low byte first: 0x1234 gives the bytes 0x34, 0x12.
            sendCrcAndCompleteFrame[1] = (byte)((crc >> (8 * 0)) & 0xff);
            sendCrcAndCompleteFrame[2] = (byte)((crc >> (8 * 1)) & 0xff);
            return ResultFrameCreator(sendCrcAndCompleteFrame);
        }
        public virtual byte[] CreateUpgradeSendPageFrame(ushort pageNumber, byte[] page)
        {
            // The payload must be exactly 256 bytes; the resulting 259-byte payload is the
            // command, the page number and then the page data.
            if (page.Length != 256)
            {
                throw new ArgumentOutOfRangeException($"{nameof(page)} length must be 256. Actual {page.Length}");
            }
            var sendPageFrame = new byte[1 + 2 + 256];
            sendPageFrame[0] = 0x6c; //'l'
            // The page number is little-endian: page 300 (0x012C) gives 0x2C, then 0x01.
            sendPageFrame[1] = (byte)((pageNumber >> (8 * 0)) & 0xff);
            sendPageFrame[2] = (byte)((pageNumber >> (8 * 1)) & 0xff);
            Array.Copy(page, 0, sendPageFrame, 3, page.Length);
            return ResultFrameCreator(sendPageFrame);
        }
        public virtual byte[] CreateResetAllSetupFrame()
        {
            var frame = new byte[2];
            // These 'K' commands differ only in the second byte: '2' for this frame, '6' for the
            // Bluetooth name and '8' for clearing memory.
            frame[0] = 0x4B; //'K'
            frame[1] = 0x32; //'2'
            return ResultFrameCreator(frame);
        }
        internal byte[] CreateBluetoothUpdateNameFrame()
        {
            var frame = new byte[2];
            frame[0] = 0x4B; //'K'
            frame[1] = 0x36; //'6'
            return ResultFrameCreator(frame);
        }

        internal byte[] CreateClearMenoryFrame()
        {
            var frame = new byte[2];
            frame[0] = 0x4B; //'K'
            frame[1] = 0x38; //'8'
            return ResultFrameCreator(frame);
        }
    }
}
