namespace Telbetor.Devices.Products.Communication.Eeprom.Families.MIC30;

/// <summary>
/// ID функций интерфейса проверки измерителя
/// </summary>
public interface ICheckMeasure
{
    /// <summary>
    /// The channel is a raw byte, and the value comes back through the out parameter.
    /// </summary>
    void CheckMeasure(byte channel, out float value);
}
