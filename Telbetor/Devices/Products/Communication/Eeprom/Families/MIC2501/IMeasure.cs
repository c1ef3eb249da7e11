namespace Telbetor.Devices.Products.Communication.Eeprom.Families.MIC2501;

/// <summary>
/// Интерфейс "измерителя" для MIC2501
/// Метод измерения = GetMeasure
/// </summary>
public interface IMeasure
{
    /// <summary>
    /// Метод GetMeasure возвращает контейнер, заполненный наиболее актуальными данными со всех датчиков
    /// </summary>
    MeasureResultContainer GetMeasure();
    /// <summary>
    /// The voltage is a raw 16-bit value that is passed along together with the chosen mode.
    /// </summary>
    void SetState(MeasureTypeEnum measureType, ushort voltage);
}
