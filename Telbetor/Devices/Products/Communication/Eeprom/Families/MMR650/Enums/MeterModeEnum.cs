/*
 * Values 0 to 3 fit the two-bit field that MeterModeMask selects; POWER_OFF is 0xFF.
 */
namespace Telbetor.Devices.Products.Communication.Eeprom.Families.MMR650.Enums;

/// <summary>
/// Режим работы измерителя
/// </summary>
public enum MeterModeEnum : byte
{
    USER = 0x00,
    CALIBRATION = 0x01,
    MEASURING = 0x02,
    UPDATE = 0x03,
    POWER_OFF = 0xFF
}
