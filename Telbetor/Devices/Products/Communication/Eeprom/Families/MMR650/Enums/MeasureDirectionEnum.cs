namespace Telbetor.Devices.Products.Communication.Eeprom.Families.MMR650.Enums;

/// <summary>
/// Список ID возможных направлений измерения 
/// </summary>
public enum MeasureDirectionEnum : byte
{
    /// <summary>
    /// Прямой
    /// </summary>
    FORWARD = 0,
    /// <summary>
    /// Обратный
    /// </summary>
    REVERSE = 1
}
