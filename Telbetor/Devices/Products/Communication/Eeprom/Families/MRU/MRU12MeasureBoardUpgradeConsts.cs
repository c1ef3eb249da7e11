/*
 * Holds fixed values for upgrading the measurement board firmware: cipher and XOR key material
 * with two index values, flash fill and line-ending bytes, the firmware address window,
 * post-update timings and the packet size. Every member is a read-only static property, and both
 * array properties build a new array on each call, so a caller that changes one does not affect
 * later reads.
 */
using System;

namespace Telbetor.Devices.Products.Communication.Eeprom.Families.MRU
{
    public static class MRU12MeasureBoardUpgradeConsts
    {
        public static byte[] GetConstKeyValueRC4
        {
            get { return new byte[16]; }
        }
        public static int GetUpgradeRC4IndexRandomValue1
        {
            get { return 0; }
        }
        public static int GetUpgradeRC4IndexRandomValue2
        {
            get { return 0; }
        }
        public static byte[] GetConstKeyXor
        {
            get { return new byte[16]; }
        }

        public static byte GetFlashContentCharDefaultValue
        {
            get { return 0xFF; }
        }
        public static byte GetFlashContentCharLF
        {
            get { return (byte)'\n'; }
        }
        public static byte GetFlashContentCharCR
        {
            get { return (byte)'\r'; }
        }
        /// <summary>
        /// The firmware window runs from 16384 to 147456, a span of 131072 bytes, which is exactly
        /// 512 packets of the 256-byte upgrade packet length.
        /// </summary>
        public static uint GetFirmwarePositionStart
        {
            get { return 16 * 1024; }
        }
        public static uint GetFirmwarePositionEnd
        {
            get { return 144 * 1024; }
        }
        public static int GetTimeToDelayStartAfterUpdate
        {
            get { return 0; }
        }
        public static int GetTimeToStartAfterUpdate
        {
            get { return 25; }
        }
        /// <summary>
        /// Equals the page size that CreateUpgradeSendPageFrame demands, which throws for any other
        /// length.
        /// </summary>
        public static UInt16 GetUpgradePacketLength
        {
            get { return 256; }
        }
    }
}
