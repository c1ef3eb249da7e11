/*
 * Fixed upgrade parameters for the cross-control board: start timing, key arrays and index values,
 * flash fill and line-ending bytes, the firmware address range and a 64-byte packet length. That
 * length matches the page size the frame builder enforces. Each array property returns a new array
 * on every read.
 */
namespace Telbetor.Devices.Products.Communication.Eeprom.Families.PAT.PAT97X.CrossControlBoard.Upgrade;

public static class Pat97XCrossControlUpgradeConsts
{
    public static int GetTimeToDelayStartAfterUpdate => 0;
    public static int GetTimeToStartAfterUpdate => 30;

    public static byte[] GetConstKeyValueRC4 => new byte[]
    {
        0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00
    };

    public static int GetUpgradeRC4IndexRandomValue1 => 0;
    public static int GetUpgradeRC4IndexRandomValue2 => 0;

    public static byte[] GetConstKeyXor => new byte[]
    {
        0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00
    };

    public static byte GetFlashContentCharDefaultValue => 0xff;
    public static byte GetFlashContentCharLF => 0x0A;
    public static byte GetFlashContentCharCR => 0x0D;

    /// <summary>
    /// The range spans 0x1200 (4608) bytes, which is 72 packets of 64 bytes.
    /// </summary>
    public static uint GetFirmwarePositionStart => 0xEE00;
    public static uint GetFirmwarePositionEnd => 0x010000;

    public static ushort GetUpgradePacketLength => 64;
}
