namespace Telbetor.Devices.Products.Communication.Eeprom.Families.MIC2501;

/// <summary>
/// ID функций для установки выходного напряжения
/// </summary>
public interface ISetVoltage
{
    /// <summary>
    ///     Установка значения ЦАП напряжения вых. 40В
    /// </summary>
    /// <param name="dacValue">значение ЦАП</param>
    void SetVoltageLv(ushort dacValue);
    /// <summary>
    ///     Установка значения ЦАП напряжения вых. 500В
    /// </summary>
    /// <param name="dacValue">значение ЦАП</param>
    void SetVoltageHv(ushort dacValue);
}
