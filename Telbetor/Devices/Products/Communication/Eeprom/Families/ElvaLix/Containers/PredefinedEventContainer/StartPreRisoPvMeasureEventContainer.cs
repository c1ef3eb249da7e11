/*
 * Builds a measure container that uses the RisoPvLeak measure type with value 0, a None event part
 * and no parameters.
 */
using Telbetor.Devices.ElvaLix.Containers;

namespace Telbetor.Devices.Products.Communication.Eeprom.Families.ElvaLix.Containers.PredefinedEventContainer;

public class StartPreRisoPvMeasureEventContainer : EventContainer
{
	public StartPreRisoPvMeasureEventContainer() : base(
		new(IdValueEventEnum.None, 0),
		new(IdValueMeasureTypeEnum.RisoPvLeak, 0),
		null)
	{
	}
}
