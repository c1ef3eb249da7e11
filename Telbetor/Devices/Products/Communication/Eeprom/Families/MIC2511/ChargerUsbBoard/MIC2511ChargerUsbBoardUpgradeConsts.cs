/*
 * Fixed parameters for the MIC2511 charger USB board upgrade. The firmware region runs from 37376
 * to 65536, which is 28160 bytes, or exactly 110 packets of 256 bytes. Each array getter returns a
 * new array on every read.
 */
using Telbetor.Devices.Properties;

namespace Telbetor.Devices.Products.Communication.Eeprom.Families.MIC2511.ChargerUsbBoard;

public static class MIC2511ChargerUsbBoardUpgradeConsts
{
	public static byte[] GetConstKeyValueRC4 => new byte[16];

	public static int GetUpgradeRC4IndexRandomValue1 => 0;

	public static int GetUpgradeRC4IndexRandomValue2 => 0;

	public static byte[] GetConstKeyXor => new byte[16];

	public static byte GetFlashContentCharDefaultValue => 255;

	public static byte GetFlashContentCharLF => 10;

	public static byte GetFlashContentCharCR => 13;

	public static uint GetFirmwarePositionStart => 37376u;

	public static uint GetFirmwarePositionEnd => 65536u;

	public static int GetTimeToStartAfterUpdate => 5;

	public static int GetTimeToDelayStartAfterUpdate => 0;

	public static ushort GetUpgradePacketLength => 256;
}
