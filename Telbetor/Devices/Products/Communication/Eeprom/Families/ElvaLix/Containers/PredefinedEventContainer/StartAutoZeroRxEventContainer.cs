/*
 * Builds a measure container for RAutoZeroRx with measure value 0, a None event part with value 0,
 * and no parameters.
 */
using Telbetor.Devices.ElvaLix.Containers;

namespace Telbetor.Devices.Products.Communication.Eeprom.Families.ElvaLix.Containers.PredefinedEventContainer;

public class StartAutoZeroRxEventContainer : EventContainer
{
	public StartAutoZeroRxEventContainer() : base(
		new(IdValueEventEnum.None, 0),
		new(IdValueMeasureTypeEnum.RAutoZeroRx, 0),
		null)
	{
	}
}
