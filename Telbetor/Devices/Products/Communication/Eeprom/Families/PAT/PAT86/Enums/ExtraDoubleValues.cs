/*
 * Indices 0 to 4 of the extra double values, from CpPlus to IEvse, with no gaps.
 */
namespace Telbetor.Devices.Products.Communication.Eeprom.Families.PAT.PAT86.Enums;

public enum  ExtraDoubleValues
{
    CpPlus                             = 0,
    CpMinus                            = 1,
    Duty                               = 2,
    Frequency                          = 3,
    IEvse                              = 4,
};
