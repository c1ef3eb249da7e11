namespace Telbetor.Devices.Products.Communication.Eeprom.Families;

/// <summary>
/// Restores the meter's setup settings to their defaults.
/// </summary>
public interface IResetSetupSettings
{
    void ResetSetupSettings();
}
