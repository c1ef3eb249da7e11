namespace Telbetor.Devices.Products.Communication.Eeprom.Families;

/// <summary>
/// Switches the meter's high voltage off.
/// </summary>
public interface ISwitchHVOff
{
    void SwitchHVOff();
}
