namespace Telbetor.Devices.Products.Communication.Eeprom.Families.EVSE.EVSE100.CrossControlBoard.Enums;

// ReSharper disable once InconsistentNaming
public enum SetLedSocketOutEventEnum : byte
{
    /// <summary>
    /// Bit flags in a byte, 1, 2, 4, 8; in LedSocketOutEnum the same LEDs sit at bits 0 to 3 too.
    /// </summary>
    LED_SOCKET_OUT_L1 = 1 << 0,
    LED_SOCKET_OUT_L2 = 1 << 1,
    LED_SOCKET_OUT_L3 = 1 << 2,
    LED_SOCKET_OUT_N = 1 << 3
}
