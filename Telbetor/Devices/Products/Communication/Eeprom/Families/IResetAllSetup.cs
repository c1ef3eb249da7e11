namespace Telbetor.Devices.Products.Communication.Eeprom.Families;

/// <summary>
/// Restores the whole setup of the meter to its defaults.
/// </summary>
public interface IResetAllSetup
{
    void ResetAllSetup();
}
