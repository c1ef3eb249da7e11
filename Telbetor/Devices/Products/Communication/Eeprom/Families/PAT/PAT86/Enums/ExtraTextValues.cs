/*
 * Indices 0 to 2 of the extra text values, with no gaps.
 */
namespace Telbetor.Devices.Products.Communication.Eeprom.Families.PAT.PAT86.Enums;

public enum  ExtraTextValues
{
    CpState                           = 0,
    CpSimulator                       = 1,
    PpSimulator                       = 2,
};
