/*
 * Fixed parameters for the AUTOISO2511 firmware upgrade. The firmware region runs from 61440 to
 * 65536, which is 4096 bytes, or 256 packets of 16 bytes. Each array getter builds a new array on
 * every read, so a caller that changes one does not affect later reads.
 */
using Telbetor.Devices.Properties;
using Telbetor.Utilities;

namespace Telbetor.Devices.Products.Communication.Eeprom.Families.MIC2511.AUTOISO2511;

public static class Autoiso2511UpgradeConsts
{
	public static byte[] GetConstKeyValueRC4 => new byte[16];

	public static int GetUpgradeRC4IndexRandomValue1 => 0;

	public static int GetUpgradeRC4IndexRandomValue2 => 0;

	public static byte[] GetConstKeyXor => new byte[16];

	public static byte GetFlashContentCharDefaultValue => 255;

	public static byte GetFlashContentCharLF => 10;

	public static byte GetFlashContentCharCR => 13;

	public static uint GetFirmwarePositionStart => 61440u;

	public static uint GetFirmwarePositionEnd => 65536u;

	public static int GetTimeToStartAfterUpdate => 2;

	public static int GetTimeToDelayStartAfterUpdate => 0;

	public static ushort GetUpgradePacketLength => 16;
}
