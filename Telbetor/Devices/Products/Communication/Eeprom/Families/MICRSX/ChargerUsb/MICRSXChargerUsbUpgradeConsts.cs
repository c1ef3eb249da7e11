/*
 * Holds fixed timing and flash-layout numbers as static members that are read without an instance.
 * All delays are in milliseconds except the one marked as seconds.
 */
namespace Telbetor.Devices.Products.Communication.Eeprom.Families.MICRSX.ChargerUsb
{
    public class MICRSXChargerUsbUpgradeConsts
    {
        public static int GetTimeToDelayStartAfterUpdateMs { get; } = 5000;
        public static int GetTimeToDelayAfterEnterLegacyModeMs { get; } = 2000;
        public static int GetTimeToDelayToChangeBootMode { get; } = 3000;
        /// <summary>
        /// Unlike the three values above, this one is in seconds.
        /// </summary>
        public static int GetTimeToStartAfterUpdate { get; } = 25; //секунд

        /// <summary>
        /// Адрес начала прошивки в байтах
        /// </summary>
        public const uint GetFirmwarePositionStart = 0; 
        /// <summary>
        /// 112 × 2 × 128 = 28672 bytes, which equals GetFirmwarePositionEnd minus
        /// GetFirmwarePositionStart.
        /// </summary>
        public const uint GetFlashPageCount = 112;
        public const int FlashHalfPageSize = 128;

        /// <summary>
        /// Адрес конца прошивки в байтах
        /// </summary>
        public const uint GetFirmwarePositionEnd = 1024 * 28; 

        public static byte[] GetConstKeyValueRC4 = new byte[] { 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00 };
    }
}
