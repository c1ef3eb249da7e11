namespace Telbetor.Devices.Products.Communication.Eeprom.Families.EVSE.EVSE100.CrossControlBoard.Enums;

public enum PpSimulatorOptions
{
    /// <summary>
    /// The ohm comments give the coding resistor for each current rating.
    /// </summary>
    PP_NC, // Unconnected
    PP_13A, // 1500 Ohm
    PP_20A, // 680 Ohm
    PP_32A, // 220 Ohm
    PP_63A_OR_70A, // 100 Ohm
    PP_80A // 68 Ohm
}
