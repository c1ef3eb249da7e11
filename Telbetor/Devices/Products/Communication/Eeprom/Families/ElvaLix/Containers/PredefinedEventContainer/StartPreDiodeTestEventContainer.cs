/*
 * Builds a PreDiodeTest measure container with measure value 0, a None event part with value 0,
 * and no parameter list.
 */
using Telbetor.Devices.ElvaLix.Containers;

namespace Telbetor.Devices.Products.Communication.Eeprom.Families.ElvaLix.Containers.PredefinedEventContainer;

public class StartPreDiodeTestEventContainer : EventContainer
{
	public StartPreDiodeTestEventContainer() : base(
		new(IdValueEventEnum.None, 0),
		new(IdValueMeasureTypeEnum.PreDiodeTest, 0),
		null)
	{
	}
}
