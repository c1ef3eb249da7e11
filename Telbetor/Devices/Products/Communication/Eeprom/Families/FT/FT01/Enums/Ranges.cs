/*
 * Each value is the start of its block in RangesMinMax; the two aux channels start at 0x10 and
 * 0x18.
 */
namespace Telbetor.Devices.Products.Communication.Eeprom.Families.FT.FT01.Enums;

public enum Ranges
{
    U_0 = 0x00,
    AUX_I_PRIMARY_0 = 0x10,
    AUX_U_MAINS_0 = 0x18,
    I_0 = 0x20
}
