using Telbetor.Devices.Products.Communication.Eeprom.Families.MMR650.Enums;

namespace Telbetor.Devices.Products.Communication.Eeprom.Families.MMR650;

/// <summary>
/// Метод установки диапазонов тока и напряжения
/// </summary>
public interface ISetRange
{
    /// <summary>
    /// Метод установки диапазонов тока
    /// </summary>
    void SetCurrentRange(CurrentRangeEnum currentRange);
    /// <summary>
    /// Метод установки диапазонов напряжения
    /// </summary>
    void SetQuickVoltmeterRange(VoltageRangeEnum voltageRange);
}
