/*
 * Builds an ISC measure container identical to the plain one except that the measure value is 1
 * instead of 0.
 */
using Telbetor.Devices.ElvaLix.Containers;

namespace Telbetor.Devices.Products.Communication.Eeprom.Families.ElvaLix.Containers.PredefinedEventContainer;

public class StartIscMetrologyEventContainer : EventContainer
{
	public StartIscMetrologyEventContainer() : base(
		new(IdValueEventEnum.None, 0),
		new(IdValueMeasureTypeEnum.ISC, 1),
		null)
	{
	}
}
