/*
 * Inclusive 16-code blocks: U 0x00–0x0F, aux 0x10–0x1F and I 0x20–0x2F. The aux block splits into
 * current 0x10–0x17 and voltage 0x18–0x1F.
 */
namespace Telbetor.Devices.Products.Communication.Eeprom.Families.FT.FT01.Enums;

internal enum RangesMinMax
{
    UMin = 0x00,
    UMax = UMin + 0xf,

    AuxMin = 0x10,
    AuxMax = AuxMin + 0xf,

    IMin = 0x20,
    IMax = IMin + 0xf,

    IAuxMin = AuxMin,
    IAuxMax = AuxMin + 7,
    UAuxMin = AuxMin + 8,
    UAuxMax = AuxMin + 0xf
}
