namespace Telbetor.Devices.Products.Communication.Eeprom.Families.MIC2511.MeasBoard.Enums;

/// <summary>
/// ID реле прибора MIC2511
/// </summary>
public enum RelayId
{
    /// <summary>
    /// Relay indices are zero-based, so Kn equals n − 1.
    /// </summary>
    K1 = 0,
    K2 = 1,
    K3 = 2,
    K4 = 3,
    K5 = 4,
    K6 = 5,
    K7 = 6
}
