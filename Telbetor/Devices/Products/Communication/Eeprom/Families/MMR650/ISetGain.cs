using Telbetor.Devices.Products.Communication.Eeprom.Families.MMR650.Enums;

namespace Telbetor.Devices.Products.Communication.Eeprom.Families.MMR650;

/// <summary>
/// Задание параметров усиления тока и напряжения
/// </summary>
public interface ISetGain
{
    /// <summary>
    /// Задание коэффициента усиления напряжения
    /// </summary>
    /// <param name="voltageGain">Значение коэффициента усиления</param>
    void SetVoltageGain(VoltageGainEnum voltageGain);
    /// <summary>
    /// Задание коэффициента усиления тока
    /// </summary>
    /// <param name="currentGain">Значение коэффициента усиления</param>
    void SetCurrentGain(CurrentGainEnum currentGain);
}
