namespace Telbetor.Devices.Products.Communication.Eeprom.Families.EVSE.EVSE100.CrossControlBoard.Enums.LedEnums;

// ReSharper disable once InconsistentNaming
public enum SetLedSocketMainsEventEnum : byte
{
    /// <summary>
    /// Bits 0 to 3 here; in the 32-bit LedSocketMainsEnum the same LEDs sit at bits 5 to 8.
    /// </summary>
    LED_SOCKET_MAINS_L1 = 1 << 0,
    LED_SOCKET_MAINS_L2 = 1 << 1,
    LED_SOCKET_MAINS_L3 = 1 << 2,
    LED_SOCKET_MAINS_N = 1 << 3
}
