namespace Telbetor.Devices.Products.Communication.Eeprom.Families.LoRa.Enums;

/// <summary>
/// Ширина канала приёма и передачи
/// </summary>
public enum P2PBandwidth
{
    /// <summary>
    /// Ширина канала приёма и передачи 125 кГц
    /// </summary>
    Bandwidth_125 = 125,

    /// <summary>
    /// Ширина канала приёма и передачи 250 кГц
    /// </summary>
    Bandwidth_250 = 250,

    /// <summary>
    /// Ширина канала приёма и передачи 500 кГц
    /// </summary>
    Bandwidth_500 = 500,

    Bandwidth_Default = Bandwidth_250
}
