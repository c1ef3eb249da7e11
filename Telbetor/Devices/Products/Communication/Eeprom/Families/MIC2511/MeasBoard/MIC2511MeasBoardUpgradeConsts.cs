/*
 * Holds fixed parameters for the measurement-board firmware upgrade: two 16-byte keys, two index
 * values, fill and line-end bytes for flash content, the firmware address window, start-up timing
 * values and the upgrade packet length. Each member is a read-only static property. The key
 * getters build a new array on every call, so a caller that changes one array does not affect what
 * the next caller receives.
 */
using System;

namespace Telbetor.Devices.Products.Communication.Eeprom.Families.MIC2511.MeasBoard
{
    public static class MIC2511MeasBoardUpgradeConsts
    {
        public static Byte[] GetConstKeyValueRC4
        {
            get
            {
                return new[] { (Byte)0x00, (Byte)0x00, (Byte)0x00, (Byte)0x00, (Byte)0x00, (Byte)0x00, (Byte)0x00, (Byte)0x00, (Byte)0x00, (Byte)0x00, (Byte)0x00, (Byte)0x00, (Byte)0x00, (Byte)0x00, (Byte)0x00, (Byte)0x00 };
            }
        }

        public static int GetUpgradeRC4IndexRandomValue1
        {
            get { return 0; }
        }

        public static int GetUpgradeRC4IndexRandomValue2
        {
            get { return 0; }
        }

        public static Byte[] GetConstKeyXor
        {
            get
            {
                return new[] { (Byte)0x00, (Byte)0x00, (Byte)0x00, (Byte)0x00, (Byte)0x00, (Byte)0x00, (Byte)0x00, (Byte)0x00, (Byte)0x00, (Byte)0x00, (Byte)0x00, (Byte)0x00, (Byte)0x00, (Byte)0x00, (Byte)0x00, (Byte)0x00 };
            }
        }

        public static Byte GetFlashContentCharDefaultValue
        {
            get { return 0xFF; }
        }

        /// <summary>
        /// 0x0A and 0x0D are the ASCII line feed and carriage return bytes.
        /// </summary>
        public static Byte GetFlashContentCharLF
        {
            get { return 0x0A; }
        }

        public static Byte GetFlashContentCharCR
        {
            get { return 0x0D; }
        }

        /// <summary>
        /// The window from 0x6000 to 0x24000 spans 0x1E000 bytes (122,880), which is 480 times
        /// GetUpgradePacketLength (256 bytes).
        /// </summary>
        public static UInt32 GetFirmwarePositionStart
        {
            get { return 0x6000; }
        }

        public static UInt32 GetFirmwarePositionEnd
        {
            get { return 0x24000; }
        }

        public static Int32 GetTimeToDelayStartAfterUpdate
        {
            get { return 0; }
        }

        public static Int32 GetTimeToStartAfterUpdate
        {
            get { return 0x19; }
        }

        public static UInt16 GetUpgradePacketLength
        {
            get { return 0x100; }
        }
    }
}
