namespace Telbetor.Devices.Products.Communication.Eeprom.Families.MIC2501;

/// <summary>
/// ID функций для получения диапазонов измерения
/// </summary>
public interface IMeasureRanges
{
    /// <summary>
    ///     Максимальный диапазон измерения Riso
    /// </summary>
    float GetRisoMaxMeasureRange();
}
