/*
 * Builds a PreFlashTest measure container with measure value 0, a None event part with value 0,
 * and no parameter list.
 */
using Telbetor.Devices.ElvaLix.Containers;

namespace Telbetor.Devices.Products.Communication.Eeprom.Families.ElvaLix.Containers.PredefinedEventContainer;

public class StartPreFlashTestEventContainer : EventContainer
{
	public StartPreFlashTestEventContainer() : base(
		new(IdValueEventEnum.None, 0),
		new(IdValueMeasureTypeEnum.PreFlashTest, 0),
		null)
	{
	}
}
