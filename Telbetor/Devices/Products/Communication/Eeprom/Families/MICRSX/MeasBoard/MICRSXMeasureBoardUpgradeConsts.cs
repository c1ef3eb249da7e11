/*
 * Fixed upgrade parameters for the measuring board, each exposed as a static read-only property
 * that returns a constant. Array properties build a new array on every read, so callers cannot
 * change the shared values.
 */
namespace Telbetor.Devices.Products.Communication.Eeprom.Families.MICRSX.MeasBoard
{
	public static class MICRSXMeasureBoardUpgradeConsts
	{
		public static int GetTimeToDelayStartAfterUpdate
		{
			get { return 5; }
		}

		public static int GetTimeToStartAfterUpdate
		{
			// If this value is passed back through GetTimeToStartAfterUpdate, MICRSXUpgrade reads
			// it as seconds.
			get { return 30; }
		}

		public static byte[] GetConstKeyValueRC4
		{
			get
			{
				return new byte[16] { 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00,
					0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00  };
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

		public static byte[] GetConstKeyXor
		{
			get { return new byte[] { 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00 }; }
		}

		public static byte GetFlashContentCharDefaultValue
		{
			get { return 0xFF; }
		}

		public static byte GetFlashContentCharLF
		{
			get { return 0x0A; }
		}

		public static byte GetFlashContentCharCR
		{
			get { return 0x0D; }
		}

		public static uint GetFirmwarePositionStart
		{
			get { return 0x3100; }
		}

		public static uint GetFirmwarePositionEnd
		{
			// DecodeFile sizes the image to this value minus two bytes for the data, followed by
			// the two CRC bytes.
			get { return 0x14100; }
		}

		public static ushort GetUpgradePacketLength
		{
			get
			{
				// Matches the 16-byte page length that CreateUpgradeSendPageFrame requires.
				return 16;
			}
		}
	}
}
