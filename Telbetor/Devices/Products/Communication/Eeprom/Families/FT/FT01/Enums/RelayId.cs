/*
 * Relay indices: the mains relay is 0 and K1 is 1.
 */
namespace Telbetor.Devices.Products.Communication.Eeprom.Families.FT.FT01.Enums;

public enum RelayId
{
    REL_KMAINS = 0,
    REL_K1 = 1
}
