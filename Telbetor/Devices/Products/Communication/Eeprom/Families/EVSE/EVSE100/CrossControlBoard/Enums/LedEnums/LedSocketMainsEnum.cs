/*
 * Mains LED masks take bits 5–8. This leaves bit 4 and bit 9 unassigned between the output group
 * and the input group.
 */
namespace Telbetor.Devices.Products.Communication.Eeprom.Families.EVSE.EVSE100.CrossControlBoard.Enums.LedEnums;

// ReSharper disable once InconsistentNaming
public enum LedSocketMainsEnum : uint
{
    LED_SOCKET_MAINS_L1 = 1u << 5,
    LED_SOCKET_MAINS_L2 = 1u << 6,
    LED_SOCKET_MAINS_L3 = 1u << 7,
    LED_SOCKET_MAINS_N = 1u << 8
}
