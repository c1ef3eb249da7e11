/*
 * Builds a measure container for RAuto_Zero_cont_minus with measure value 0, a None event part
 * with value 0, and no parameters.
 */
using Telbetor.Devices.ElvaLix.Containers;

namespace Telbetor.Devices.Products.Communication.Eeprom.Families.ElvaLix.Containers.PredefinedEventContainer;

public class StartAutoZeroRcontMinusEventContainer : EventContainer
{
	public StartAutoZeroRcontMinusEventContainer() : base(
		new(IdValueEventEnum.None, 0),
		new(IdValueMeasureTypeEnum.RAuto_Zero_cont_minus, 0),
		null)
	{
	}
}
