/*
 * Builds a PreRcont measure container with measure value 0, a None event part with value 0, and no
 * parameters.
 */
using Telbetor.Devices.ElvaLix.Containers;

namespace Telbetor.Devices.Products.Communication.Eeprom.Families.ElvaLix.Containers.PredefinedEventContainer;

public class StartPreRcontEventContainer : EventContainer
{
	public StartPreRcontEventContainer() : base(
		new(IdValueEventEnum.None, 0),
		new(IdValueMeasureTypeEnum.PreRcont, 0),
		null)
	{
	}
}
