/*
 * Builds a measure container for RAutoZero_cont_plus with measure value 0, a None event part with
 * value 0, and no parameters.
 */
using Telbetor.Devices.ElvaLix.Containers;

namespace Telbetor.Devices.Products.Communication.Eeprom.Families.ElvaLix.Containers.PredefinedEventContainer;

public class StartAutoZeroRcontPlusEventContainer : EventContainer
{
	public StartAutoZeroRcontPlusEventContainer() : base(
		new(IdValueEventEnum.None, 0),
		new(IdValueMeasureTypeEnum.RAutoZero_cont_plus, 0),
		null)
	{
	}
}
