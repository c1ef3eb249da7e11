using Telbetor.Devices.Products.Communication.Eeprom.Families.MIC2511.ChargerUsbBoard.Enums;

namespace Telbetor.Devices.Products.Communication.Eeprom.Families.ElvaLix;

/// <summary>
///     Interface for accessing a power control mode.
/// </summary>
public interface IPowerKeyState
{
    /// <summary>
    /// Holds the last detected power button mode until ClearPowerKeyState resets it.
    /// </summary>
    PowerButtonDetectedMode PowerKeyState { get; }
    void ClearPowerKeyState();
}
