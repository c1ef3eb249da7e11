/*
 * Builds an RCont_minus measure container with measure value 0, a None event part with value 0,
 * and no parameters.
 */
using Telbetor.Devices.ElvaLix.Containers;

namespace Telbetor.Devices.Products.Communication.Eeprom.Families.ElvaLix.Containers.PredefinedEventContainer;

public class StartRcontMinusEventContainer : EventContainer
{
	public StartRcontMinusEventContainer() : base(
		new(IdValueEventEnum.None, 0),
		new(IdValueMeasureTypeEnum.RCont_minus, 0),
		null)
	{
	}
}
