/*
 * Holds fixed upgrade parameters for the PAT86: delay and startup times in seconds, an RC4 key and
 * starting indices, a 16-byte XOR mask, the gap-fill and line-end bytes, the firmware address
 * range and the page size. Every array getter builds a new array, so callers cannot alter a shared
 * copy.
 */
namespace Telbetor.Devices.Products.Communication.Eeprom.Families.PAT.PAT86.Upgrade
{
    // sta³e do oprogramowania
    public static class Pat86UpgradeConsts
    {
        public static int GetTimeToDelayStartAfterUpdate => 0;
        /// <summary>
        /// Whole seconds; a caller that multiplies by 1000, as UpgradeFinalFirmware does, gets
        /// 45000 ms.
        /// </summary>
        public static int GetTimeToStartAfterUpdate => 45;

        public static byte[] GetConstKeyValueRC4 =>
            new byte[]
            {
                0x000, 0x000, 0x000, 0x000, 0x000, 0x000, 0x000, 0x000, 0x000, 0x000, 0x000, 0x000, 0x000, 0x000, 0x000,
                0x000
            };

        public static int GetUpgradeRC4IndexRandomValue1 => 0;
        public static int GetUpgradeRC4IndexRandomValue2 => 0;

        /// <summary>
        /// Sixteen entries, which matches mask indexing of i &amp; 0xf.
        /// </summary>
        public static byte[] GetConstKeyXor =>
            new byte[]
            {
                0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00
            };

        public static byte GetFlashContentCharDefaultValue => 0xff;
        public static byte GetFlashContentCharLF => 0x0A;
        public static byte GetFlashContentCharCR => 0x0D;

        /// <summary>
        /// The range 0x6000 to 0x24000 spans 0x1E000 bytes (122880), which divides into 480 pages
        /// of 0x100.
        /// </summary>
        public static uint GetFirmwarePositionStart => 0x006000;
        public static uint GetFirmwarePositionEnd => 0x024000;
        public static ushort GetUpgradePacketLength => 0x100;
    }
}
