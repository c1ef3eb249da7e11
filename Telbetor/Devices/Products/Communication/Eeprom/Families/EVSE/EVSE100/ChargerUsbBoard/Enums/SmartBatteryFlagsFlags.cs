/*
 * Single-bit masks in a 16-bit status word, combined with bitwise OR. Bits 3, 5 and 6 have no
 * member.
 */
namespace Telbetor.Devices.Products.Communication.Eeprom.Families.EVSE.EVSE100.ChargerUsbBoard.Enums;

[Flags]
public enum SmartBatteryFlagsFlags : ushort
{
    OTC = 1 << 15,
    OTD = 1 << 14,
    BATHI = 1 << 13,
    BATLOW = 1 << 12,
    CHG_INH = 1 << 11,
    XCHG = 1 << 10,
    FC = 1 << 9,
    CHG = 1 << 8,
    OCVTAKEN = 1 << 7,
    CF = 1 << 4,
    SOC1 = 1 << 2,
    SOCF = 1 << 1,
    DSG = 1 << 0
}
