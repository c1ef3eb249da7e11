namespace Telbetor.Devices.Products.Communication.Eeprom.Families;

/// <summary>
/// Resets the meter's diagnostic timers.
/// </summary>
public interface IResetDiagnosticTimers
{
    void ResetDiagnosticTimers();
}
