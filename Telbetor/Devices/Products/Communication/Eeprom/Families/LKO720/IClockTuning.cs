namespace Telbetor.Devices.Products.Communication.Eeprom.Families.LKO720;


/// <summary>
/// ID функций интерфейса времянки (задержек)
/// </summary>
public interface IClockTuning
{
    
    /// <summary>
    /// The dacValue is a raw 16-bit DAC code. GetClockFrequency returns the result as an unsigned
    /// 32-bit number.
    /// </summary>
    void SetClockTuningValue(ushort dacValue);
    uint GetClockFrequency();
}
