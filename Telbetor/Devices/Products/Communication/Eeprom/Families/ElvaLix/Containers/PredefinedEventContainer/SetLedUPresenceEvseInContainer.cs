/*
 * Builds a predefined event container for SetLedUPresenceEvseIn that carries the LED flags byte as
 * the event value, with no measure part and no parameters.
 */
using Telbetor.Devices.ElvaLix.Containers;

namespace Telbetor.Devices.Products.Communication.Eeprom.Families.ElvaLix.Containers.PredefinedEventContainer;

public class SetLedUPresenceEvseInContainer : EventContainer
{
	public SetLedUPresenceEvseInContainer(byte ledFlags) : base(
		new(IdValueEventEnum.SetLedUPresenceEvseIn, ledFlags),
		null,
		null)
	{
	}
}
