/*
 * One-byte order codes, one for each request kind the enum names.
 */
namespace Telbetor.Devices.Products.Communication.Eeprom.Families.PAT.PAT86.Enums;

public enum OrderCharType
{
    Id            = 0x56,
    Event         = 0x45,
    Status        = 0x53,
    GetTestCount  = 0x43,
    GetTestParameter = 0x54,
};
