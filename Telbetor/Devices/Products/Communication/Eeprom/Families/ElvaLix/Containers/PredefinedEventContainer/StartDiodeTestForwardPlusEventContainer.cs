/*
 * Builds a DiodeTestForwardPlus measure container with measure value 0, a None event part with
 * value 0, and no parameter list at all.
 */
using Telbetor.Devices.ElvaLix.Containers;

namespace Telbetor.Devices.Products.Communication.Eeprom.Families.ElvaLix.Containers.PredefinedEventContainer;

public class StartDiodeTestForwardPlusEventContainer : EventContainer
{
	public StartDiodeTestForwardPlusEventContainer() : base(
		new(IdValueEventEnum.None, 0),
		new(IdValueMeasureTypeEnum.DiodeTestForwardPlus, 0),
		null)
	{
	}
}
