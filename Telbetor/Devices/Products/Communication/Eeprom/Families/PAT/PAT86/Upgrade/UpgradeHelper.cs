/*
 * Support routines for upgrade data: one converts a single ASCII hex digit to its value, the other
 * computes a 16-bit CRC over a byte buffer.
 */
using Telbetor.Devices.Products.Communication.Eeprom.Families.PAT.PAT86;
namespace Telbetor.Devices.Products.Communication.Eeprom.Families.PAT.PAT86.Upgrade
{
    public static class UpgradeHelper
    {
        public static byte AsciiToNumber(byte binaryData)
        {
            if ((binaryData >= '0') && (binaryData <= '9'))
            {
                return (byte)(binaryData - '0');
            }

            // 'b' is turned into 'B' and gives 11. Other bytes are not range-checked, so 'G' gives
            // 16.
            if ((binaryData >= 'a') && (binaryData <= 'f'))
            {
                binaryData = (byte)(binaryData - ('a' - 'A'));
            }

            return (byte)(binaryData - 'A' + 10);
        }

        /// <summary>
        /// This is the byte-wise CRC-16/CCITT (polynomial 0x1021) with a start value of 0. Only the
        /// first uiLength bytes are used, and a length of 0 returns 0.
        /// </summary>
        public static ushort CalculateCRC(byte[] bytes, uint uiLength)
        {
            ushort wCRC = 0;

            for (int i = 0; i < uiLength; i++)
            {
                byte data = bytes[i];

                wCRC = (ushort)((wCRC >> 8) | (wCRC << 8));

                wCRC ^= (ushort)(data & 0xff);
                wCRC ^= (ushort)((wCRC & 0xff) >> 4);
                wCRC ^= (ushort)(wCRC << 12);
                wCRC ^= (ushort)((wCRC & 0xff) << 5);
            }

            return wCRC;
        }
    }
}
