/*
 * Input-socket LED masks take bits 10–13 of the 32-bit word. Output LEDs use bits 0–3 and mains
 * LEDs use bits 5–8.
 */
namespace Telbetor.Devices.Products.Communication.Eeprom.Families.EVSE.EVSE100.CrossControlBoard.Enums.LedEnums;

// ReSharper disable once InconsistentNaming
public enum LedSocketInEnum : uint
{
    LED_SOCKET_IN_L1 = 1u << 10,
    LED_SOCKET_IN_L2 = 1u << 11,
    LED_SOCKET_IN_L3 = 1u << 12,
    LED_SOCKET_IN_N = 1u << 13
}
