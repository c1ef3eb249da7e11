/*
 * Builds request frames for the EEPROM-based device: each Create method places a command byte and
 * its arguments in a small array and passes it to ResultFrameCreator. That method adds two bytes
 * of room and returns what StandardCrcHelper.AppendCrc makes of the buffer. 16-bit addresses are
 * sent low byte first.
 */
using System;
using Telbetor.Devices.Communication;
using Telbetor.Security;

namespace Telbetor.Devices.Eeprom
{
    /// <summary>
    /// Класс, формирующий данные для отправки в прибор со связью через EEPROM
    /// </summary>
    public class EepromDeviceFrameBuilder : DeviceCommunicationFrameBuilder
    {
        #region CreateFrames

        /// <summary>
        /// A one-byte command with no arguments.
        /// </summary>
        public virtual byte[] CreateIdentificationFrame()
        {
            byte[] data = new byte[1];
            data[0] = 86;

            return ResultFrameCreator(data);
        }

        public virtual byte[] CreateReadServiceCountersFrame()
        {
            byte[] data = new byte[1];
            data[0] = 72;

            return ResultFrameCreator(data);
        }

        /// <summary>
        /// The command byte is followed by one fixed argument byte.
        /// </summary>
        public byte[] CreateResetDiagnosticCountersFrame()
        {
            byte[] data = new byte[2];
            data[0] = 75;
            data[1] = 0x31;
            return ResultFrameCreator(data);
        }

        /// <summary>
        /// The address is split little-endian, e.g. 0x1234 gives bytes 0x34, 0x12.
        /// </summary>
        public virtual byte[] CreateReadEepromFrame(UInt16 address)
        {
            byte[] data =
            {
                111, 
                (byte)(address), 
                (byte)(address >> 8)
            };
            return ResultFrameCreator(data);
        }

        /// <summary>
        /// Only the first two bytes of data are sent, and an array shorter than two throws
        /// IndexOutOfRangeException.
        /// </summary>
        public virtual byte[] CreateWriteEepromFrame(UInt16 address, byte[] data)
        {
            byte[] dataForFrame =
            {
                122, 
                (byte)(address), 
                (byte)(address >> 8), 
                data[0], 
                data[1], 
            };
            return ResultFrameCreator(dataForFrame);
        }

        /// <summary>
        /// The cell is placed before the bank, which is the reverse of the parameter order.
        /// </summary>
        public byte[] CreateReadMeasureMemoryPageFrame(byte bank, byte cell)
        {
            byte[] data = {
                68,
                cell,
                bank
            };
            return ResultFrameCreator(data);
        }

        public byte[] CreateGetLastBusyCellForBankFrame(byte bank)
        {
            // Banks 0 through 10 are accepted, and anything higher throws before a frame is built.
            if (bank > 10) { throw new ArgumentOutOfRangeException($"{nameof(bank)} value must be <= than 10. Actual {bank}"); }

            byte[] data = {
                79,
                bank
            };
            return ResultFrameCreator(data);
        }
        #endregion

        #region Helpers
        public virtual byte[] ResultFrameCreator(byte[] frame)
        {
            // The two extra zero bytes at the end are the space for the checksum.
            byte[] result = new byte[frame.Length + 2];//добавка для ССS

            Array.Copy(frame, result, frame.Length);

            return StandardCrcHelper.AppendCrc(result);
        }
        #endregion
    }
}
