/*
 * Event-side clamp type with the same single member, C_PV at 0.
 */
namespace Telbetor.Devices.Products.Communication.Eeprom.Families.ElvaLix.Containers;

public enum IdClampTypeEventEnum
{
    C_PV = 0
}
