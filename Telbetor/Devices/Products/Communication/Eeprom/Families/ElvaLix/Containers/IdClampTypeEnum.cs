/*
 * Single member, C_PV, equal to 0, which is also the default value.
 */
namespace Telbetor.Devices.Products.Communication.Eeprom.Families.ElvaLix.Containers;

public enum IdClampTypeEnum
{
    C_PV = 0
}
