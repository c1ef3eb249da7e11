namespace Telbetor.Devices.Products.Communication.Eeprom.Families.MMR650.Enums;

/// <summary>
/// Возможные типы измерителя
/// </summary>
public enum MeterTypeEnum : byte
{
    /// <summary>
    /// MMR6500 is 0, so a zeroed type byte reads as MMR6500.
    /// </summary>
    MMR6500 = 0x00,
    MMR6700 = 0x01
}
