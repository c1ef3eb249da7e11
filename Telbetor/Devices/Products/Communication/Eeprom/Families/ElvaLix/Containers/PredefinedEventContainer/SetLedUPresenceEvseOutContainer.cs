/*
 * Builds a predefined event container for SetLedUPresenceEvseOut that carries the LED flags byte
 * as the event value, with no measure part and no parameters.
 */
using Telbetor.Devices.ElvaLix.Containers;

namespace Telbetor.Devices.Products.Communication.Eeprom.Families.ElvaLix.Containers.PredefinedEventContainer;

public class SetLedUPresenceEvseOutContainer : EventContainer
{
	public SetLedUPresenceEvseOutContainer(byte ledFlags) : base(
		new(IdValueEventEnum.SetLedUPresenceEvseOut, ledFlags),
		null,
		null)
	{
	}
}
