/*
 * Byte-wide input LED bits counted from 0: N is 8 here, while LedSocketInEnum places the same line
 * at bits 10–13.
 */
namespace Telbetor.Devices.Products.Communication.Eeprom.Families.EVSE.EVSE100.CrossControlBoard.Enums.LedEnums;

// ReSharper disable once InconsistentNaming
public enum SetLedSocketInEventEnum : byte
{
    LED_SOCKET_IN_L1 = 1 << 0,
    LED_SOCKET_IN_L2 = 1 << 1,
    LED_SOCKET_IN_L3 = 1 << 2,
    LED_SOCKET_IN_N = 1 << 3
}
