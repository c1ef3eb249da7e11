/*
 * Output LED masks take the lowest bits, 0–3, in the order L1, L2, L3, N.
 */
namespace Telbetor.Devices.Products.Communication.Eeprom.Families.EVSE.EVSE100.CrossControlBoard.Enums.LedEnums;

// ReSharper disable once InconsistentNaming
public enum LedSocketOutEnum : uint
{
    LED_SOCKET_OUT_L1 = 1u << 0,
    LED_SOCKET_OUT_L2 = 1u << 1,
    LED_SOCKET_OUT_L3 = 1u << 2,
    LED_SOCKET_OUT_N = 1u << 3
}
