/*
 * PAT95R takes 94 and PAT97R takes 99, not numbers taken from their names.
 */
namespace Telbetor.Devices.Products.Communication.Eeprom.Families.PAT.PAT86.Enums;

public enum Pat9xFakeDevicePatVersion
{
    PAT95R = 94,
    PAT95 = 95,
    PAT96 = 96,
    PAT97 = 97,
    PAT98 = 98,
    PAT97R = 99
}
