/*
 * Builds an RCont_plus measure container with measure value 0, a None event part with value 0, and
 * no parameters.
 */
using Telbetor.Devices.ElvaLix.Containers;

namespace Telbetor.Devices.Products.Communication.Eeprom.Families.ElvaLix.Containers.PredefinedEventContainer;

public class StartRcontPlusEventContainer : EventContainer
{
	public StartRcontPlusEventContainer() : base(
		new(IdValueEventEnum.None, 0),
		new(IdValueMeasureTypeEnum.RCont_plus, 0),
		null)
	{
	}
}
