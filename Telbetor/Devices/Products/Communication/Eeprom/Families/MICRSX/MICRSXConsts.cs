/*
 * Holds the three device name strings that belong to this meter family.
 */
namespace Telbetor.Devices.Products.Communication.Eeprom.Families.MICRSX
{
	public class MICRSXConsts
	{
		public static readonly string[] MicRsXMeterDeviceNames = { "MICRSX", "MICRS2", "MICRS3" };
	}
}
