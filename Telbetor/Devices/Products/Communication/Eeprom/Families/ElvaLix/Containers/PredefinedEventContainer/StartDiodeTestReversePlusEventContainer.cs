/*
 * Builds a DiodeTestReversePlus measure container with measure value 0 and a None event part.
 * Unlike the forward variants, it sends one Voltage parameter taken from the caller.
 */
using Telbetor.Devices.ElvaLix.Containers;

namespace Telbetor.Devices.Products.Communication.Eeprom.Families.ElvaLix.Containers.PredefinedEventContainer;

public class StartDiodeTestReversePlusEventContainer : EventContainer
{
	public StartDiodeTestReversePlusEventContainer(float voltage) : base(
		new(IdValueEventEnum.None, 0),
		new(IdValueMeasureTypeEnum.DiodeTestReversePlus, 0),
		new()
		{
			new(IdValueEventParameterEnum.Voltage, voltage)
		})
	{
	}
}
