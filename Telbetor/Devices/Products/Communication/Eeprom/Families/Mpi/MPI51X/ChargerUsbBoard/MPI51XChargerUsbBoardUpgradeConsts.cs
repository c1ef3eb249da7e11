/*
 * Upgrade parameters for the MPI51X charger USB board, with the same values as the MIC2511 charger
 * USB board set. The region runs from 37376 to 65536, which is 28160 bytes, sent as 110 packets of
 * 256 bytes. Each array getter returns a new array.
 */
using Telbetor.Devices.Properties;
using Telbetor.Utilities;

namespace Telbetor.Devices.Products.Communication.Eeprom.Families.Mpi.MPI51X.ChargerUsbBoard;

public static class MPI51XChargerUsbBoardUpgradeConsts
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
