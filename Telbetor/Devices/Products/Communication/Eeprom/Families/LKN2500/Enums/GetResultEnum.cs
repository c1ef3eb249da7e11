namespace Telbetor.Devices.Products.Communication.Eeprom.Families.LKN2500.Enums;

/// <summary>
/// Список ID режимов измерения: напряжение и ток
/// </summary>
public enum GetResultEnum : byte
{
    /// <summary>
    /// IDs start at 1, so a zeroed byte matches neither mode.
    /// </summary>
    Voltage = 1,
    Current = 2
}
