/*
 * Builds a predefined event container for SetLedUPresenceMains that carries the LED flags byte as
 * the event value, with no measure part and no parameters.
 */
using Telbetor.Devices.ElvaLix.Containers;

namespace Telbetor.Devices.Products.Communication.Eeprom.Families.ElvaLix.Containers.PredefinedEventContainer;

public class SetLedUPresenceMainsContainer : EventContainer
{
	public SetLedUPresenceMainsContainer(byte ledFlags) : base(
		new(IdValueEventEnum.SetLedUPresenceMains, ledFlags),
		null,
		null)
	{
	}
}
