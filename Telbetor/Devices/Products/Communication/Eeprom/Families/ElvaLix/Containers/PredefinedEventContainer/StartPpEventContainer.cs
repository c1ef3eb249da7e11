/*
 * Builds a Pp measure container with measure value 0, a None event part and no parameters.
 */
using Telbetor.Devices.ElvaLix.Containers;

namespace Telbetor.Devices.Products.Communication.Eeprom.Families.ElvaLix.Containers.PredefinedEventContainer;

public class StartPpEventContainer : EventContainer
{
	public StartPpEventContainer() : base(
		new(IdValueEventEnum.None, 0),
		new(IdValueMeasureTypeEnum.Pp, 0),
		null)
	{
	}
}
