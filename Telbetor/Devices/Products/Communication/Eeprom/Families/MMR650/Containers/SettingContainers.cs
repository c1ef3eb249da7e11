/*
 * Plain settable container for a meter's current range, measuring method and direction, object
 * type, and an amorphous-transformer time delay.
 */
using Telbetor.Devices.Products.Communication.Eeprom.Families.MMR650.Enums;

namespace Telbetor.Devices.Products.Communication.Eeprom.Families.MMR650.Containers
{
	public class SettingContainers
	{
		public CurrentRangeEnum CurrentRange { get; set; }

		public MeterMeasureMethodEnum MeterMeasureMode { get; set; }

		public MeasureDirectionEnum MeasureDirection { get; set; }

		public ObjectTypeEnum MeasureObjectType { get; set; }

		public int timeDelayForAmorphTr { get; set; }
	}
}
