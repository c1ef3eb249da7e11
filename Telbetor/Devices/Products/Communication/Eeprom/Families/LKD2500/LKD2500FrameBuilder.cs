/*
 * Builds the byte commands sent to the device in two layouts. Binary frames start with a command
 * letter and a byte equal to the frame's length before the CRC, and StandardCrcHelper.AppendCrc
 * adds the checksum. Short ASCII text commands end in a newline and carry no CRC. Multi-byte
 * numbers in the binary frames are written low byte first.
 */
using Telbetor.Devices.Eeprom;
using Telbetor.Devices.Products.Communication.Eeprom.Families.LKD2500.Enums;
using Telbetor.Security;

namespace Telbetor.Devices.Products.Communication.Eeprom.Families.LKD2500
{
    public class LKD2500FrameBuilder : EepromDeviceFrameBuilder
    {
        public override byte[] CreateIdentificationFrame()
        {
            return StandardCrcHelper.AppendCrc( new byte[] { (byte)'V', 5, 0, 0, 0 });
        }

        public byte[] CreateCloseTelbetorSessionMode()
        {
            return StandardCrcHelper.AppendCrc(new byte[] { (byte)'Q', 5, 0x00, 0x00, 0 });
        }

        public byte[] CreateSendDateFrame(bool active)
        {
            return new byte[] {
                (byte)'M',
                (byte)(active ? '1' : '0'),
                (byte)'\n'
            };
        }

        public byte[] CreateInitEepromFrame()
        {
            return new byte[] {
                (byte)'E',
                (byte)'D',
                (byte)'\n'
            };
        }

        public byte[] CreateSetAverageLevelFrame(AverageLevelEnum level)
        {
            return new byte[] {
                (byte)'A',
                (byte)level,
                (byte)'\n'
                };
        }

        /// <summary>
        /// Writes the level as ASCII decimal digits, so the frame is 4 bytes for one digit and 5
        /// for two: level 7 gives 'D', mode, '7', '\n', and level 25 gives 'D', mode, '2', '5',
        /// '\n'. Two digits cover levels 10 to 99.
        /// </summary>
        public byte[] CreateSetDadModeAndPower(DacOperatingModeEnum mode, int level)
        {

            int numberDigits = (level >= 10) ? 5 : 4;
            byte[] command = new byte[numberDigits];
            command[0] = (byte)'D';
            command[1] = (byte)mode;
            if(numberDigits == 4)
            {
                command[2] = (byte)('0' + level);
                command[3] = (byte)'\n';
            }
            else
            {
                command[2] = (byte)('0'  + (level / 10));
                command[3] = (byte)('0' + (level % 10));
                command[4] = (byte)'\n';
            }
            return command;
        }

        public byte[] CreateChangeWorkingModeFrame(WorkingModeEnum workingMode, CharacteristicModeEnum characteristicMode)
        {
            return new byte[]
            {
                (byte)'C',
                (byte)workingMode,
                (byte)',',
                (byte)characteristicMode,
                (byte)',',
                (byte)'\n'
            };
        }

        /// <summary>
        /// Starts with the same 'C' and working-mode character that LKA2500Coefficients checks as
        /// the first field of its input.
        /// </summary>
        public byte[] CreateReadCoefficiensFrame(WorkingModeEnum workingMode)
        {
            return new byte[]
            {
                (byte)'C',
                (byte)workingMode,
                (byte)'R',
                (byte)'\n'
            };
        }

        /// <summary>
        /// The 16-bit address goes into bytes 3 and 4, low byte first; e.g. 0x0123 gives 0x23 then
        /// 0x01.
        /// </summary>
        public override byte[] CreateReadEepromFrame(ushort address)
        {
            return StandardCrcHelper.AppendCrc(new byte[] {
                (byte)'O',
                7,
                0x00,
                (byte)(address & 0xFF),
                (byte)((address >> 8) & 0xFF),
                0x00,
                0x00 });
        }

        /// <summary>
        /// Only data[0] to data[3] are sent, so data needs at least four bytes; the int address is
        /// cut to its low 16 bits.
        /// </summary>
        public byte[] CreateWriteEepromFrame(int address, byte[] data)
        {
            return StandardCrcHelper.AppendCrc(new byte[]{
                (byte)'Z',
                11,
                0x00,
                (byte)(address & 0xFF),
                (byte)((address >> 8) & 0xFF),
                data[0],
                data[1],
                data[2],
                data[3],
                0x00,
                0x00 });
        }

        /// <summary>
        /// Copies the first six characters, each cut to its low byte, so serialNumber needs at
        /// least six characters.
        /// </summary>
        public byte[] CreateWriteSerialNumberFrame(string serialNumber)
        {
            return StandardCrcHelper.AppendCrc(new byte[]{
                (byte)'S',
                13,
                0x00,
                0x00,
                0x00,
                (byte)serialNumber[0],
                (byte)serialNumber[1],
                (byte)serialNumber[2],
                (byte)serialNumber[3],
                (byte)serialNumber[4],
                (byte)serialNumber[5],
                0x00,
                0x00 });
        }

        /// <summary>
        /// The enum's numeric value is sent as 16 bits, low byte first; any higher bits are
        /// dropped.
        /// </summary>
        public byte[] CreateTestFrame(TestEnum test)
        {
            return StandardCrcHelper.AppendCrc(new byte[]{
                (byte)'T',
                7,
                0x00,
                (byte)((int)test & 0xFF),
                (byte)(((int)test >> 8) & 0xFF),
                0x00,
                0x00 });
        }

        /// <summary>
        /// Same layout as the test frame, with the info selector in bytes 3 and 4.
        /// </summary>
        public byte[] CreateGetBatmanInfoFrame(BatmanInfoEnum batmanInfo)
        {
            return StandardCrcHelper.AppendCrc(new byte[]{
                (byte)'B',
                7,
                0x00,
                (byte)((int)batmanInfo & 0xFF),
                (byte)(((int)batmanInfo >> 8) & 0xFF),
                0x00,
                0x00 });
        }
    }
}
