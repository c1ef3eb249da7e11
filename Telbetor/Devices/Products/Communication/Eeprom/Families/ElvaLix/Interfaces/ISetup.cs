/*
 * Returns a device's setup as a SetupContainerBase through a single call.
 */
using Telbetor.Devices.Products.Communication.Eeprom.Families.ElvaLix.Containers;

namespace Telbetor.Devices.Products.Communication.Eeprom.Families.ElvaLix.Interfaces;

public interface ISetup
{
    SetupContainerBase GetSetup();
}
