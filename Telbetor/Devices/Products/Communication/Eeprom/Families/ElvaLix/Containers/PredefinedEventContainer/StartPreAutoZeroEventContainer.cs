/*
 * Builds a PreAutoZero measure container with measure value 0, a None event part with value 0, and
 * no parameters.
 */
using Telbetor.Devices.ElvaLix.Containers;

namespace Telbetor.Devices.Products.Communication.Eeprom.Families.ElvaLix.Containers.PredefinedEventContainer;

public class StartPreAutoZeroEventContainer : EventContainer
{
	public StartPreAutoZeroEventContainer() : base(
		new(IdValueEventEnum.None, 0),
		new(IdValueMeasureTypeEnum.PreAutoZero, 0),
		null)
	{
	}
}
