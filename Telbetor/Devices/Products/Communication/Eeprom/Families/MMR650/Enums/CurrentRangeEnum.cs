/*
 * Byte codes for current ranges from 1 mA to 200 A.
 */
namespace Telbetor.Devices.Products.Communication.Eeprom.Families.MMR650.Enums;

/// <summary>
/// Перечисление диапазонов тока
/// </summary>
public enum CurrentRangeEnum : byte
{
    RANGE_1mA = 0,
    RANGE_10mA,
    RANGE_100mA,
    RANGE_1A,
    RANGE_10A,
    RANGE_20A,
    /// <summary>
    /// Codes stop being consecutive here: the last three are 8, 13 and 23.
    /// </summary>
    RANGE_50A = 8,
    RANGE_100A = 13,
    RANGE_200A = 23
}
