/*
 * Builds an EMCPv measure container with measure value 0 and a None event part. Its only parameter
 * is the PWM value supplied by the caller.
 */
using Telbetor.Devices.ElvaLix.Containers;

namespace Telbetor.Devices.Products.Communication.Eeprom.Families.ElvaLix.Containers.PredefinedEventContainer;

public class StartEmcPvEventContainer : EventContainer
{
	public StartEmcPvEventContainer(float pwm) : base(
		new(IdValueEventEnum.None, 0),
		new(IdValueMeasureTypeEnum.EMCPv, 0),
		new()
		{
			new(IdValueEventParameterEnum.Pwm, pwm)
		})
	{
	}
}
