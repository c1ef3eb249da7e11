using Telbetor.Devices.Products.Communication.Eeprom.Families.MMR650.Enums;

namespace Telbetor.Devices.Products.Communication.Eeprom.Families.MMR650;

/// <summary>
/// Задание параметров усиления тока и напряжения (обобщающий метод)
/// </summary>
public interface ISetAmplifiers
{
    /// <summary>
    /// Задание параметров усиления тока и напряжения
    /// </summary>
    /// <param name="voltageGain">Значения коэффициента усиления</param>
    /// <param name="currentGain">Значения коэффициента усиления и тока</param>
    /// <param name="measureType">Тип измерения</param>
    void SetAmplifiers(VoltageGainEnum voltageGain, CurrentGainEnum currentGain,
        MeasurmentTypeEnum measureType);
}
