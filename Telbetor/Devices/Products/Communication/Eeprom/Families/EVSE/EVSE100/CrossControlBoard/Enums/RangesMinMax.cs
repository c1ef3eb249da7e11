/*
 * Inclusive code blocks: CP 0x00–0x1F (32 codes), PP 0x20–0x4F (48) and three-phase 0x50–0x7F
 * (48).
 */
namespace Telbetor.Devices.Products.Communication.Eeprom.Families.EVSE.EVSE100.CrossControlBoard.Enums;

public enum RangesMinMax
{
    UCpMin = 0x00,
    UCpMax = 0x1F,

    UPpMin = 0x20,
    UPpMax = 0x4F,

    U3fMin = 0x50,
    U3fMax = 0x7F
}
