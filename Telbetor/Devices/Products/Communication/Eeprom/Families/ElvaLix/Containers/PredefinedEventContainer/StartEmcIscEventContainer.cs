/*
 * Builds an EMCISC measure container with no parameters and a None event part, where the caller's
 * range byte becomes the measure value.
 */
using Telbetor.Devices.ElvaLix.Containers;

namespace Telbetor.Devices.Products.Communication.Eeprom.Families.ElvaLix.Containers.PredefinedEventContainer;

public class StartEmcIscEventContainer : EventContainer
{
	public StartEmcIscEventContainer(byte range) : base(
		new(IdValueEventEnum.None, 0),
		new(IdValueMeasureTypeEnum.EMCISC, range),
		null)
	{
	}
}
