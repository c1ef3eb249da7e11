/*
 * Single-bit masks in a second 16-bit status word. Only bits 9, 10, 13, 14 and 15 are named.
 */
namespace Telbetor.Devices.Products.Communication.Eeprom.Families.EVSE.EVSE100.ChargerUsbBoard.Enums;

[Flags]
public enum SmartBatteryFlagsFlagsB : ushort
{
    SOH = 1 << 15,
    LIFE = 1 << 14,
    FIRSTDOD = 1 << 13,
    DODEOC = 1 << 10,
    DTRC = 1 << 9
}
