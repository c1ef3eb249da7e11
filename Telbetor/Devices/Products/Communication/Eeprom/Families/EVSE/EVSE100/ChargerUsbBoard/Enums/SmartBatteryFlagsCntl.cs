/*
 * Single-bit masks in a 16-bit control word, combined with bitwise OR. Bits 6, 7, 8 and 15 have no
 * member.
 */
namespace Telbetor.Devices.Products.Communication.Eeprom.Families.EVSE.EVSE100.ChargerUsbBoard.Enums;

[Flags]
public enum SmartBatteryFlagsCntl : ushort
{
    FAS = 1 << 14,
    SS = 1 << 13,
    CALEN = 1 << 12,
    CCA = 1 << 11,
    BCA = 1 << 10,
    CSV = 1 << 9,
    FULLSLEEP = 1 << 5,
    SLEEP = 1 << 4,
    LDMD = 1 << 3,
    RUP_DIS = 1 << 2,
    VOK = 1 << 1,
    QEN = 1 << 0
}
