namespace Telbetor.Devices.Products.Communication.Eeprom.Families.MIC2510;

/// <summary>
/// Проверка измерителя
/// 
/// Контролируемые параметры —  напряжение в диапазонах HV и LV
/// </summary>
public interface ICheckMeasure
{
    /// <summary>
    /// The channel is a raw byte, and the result comes back through the out parameter.
    /// </summary>
    void CheckMeasure(byte channel, out float value);
}
