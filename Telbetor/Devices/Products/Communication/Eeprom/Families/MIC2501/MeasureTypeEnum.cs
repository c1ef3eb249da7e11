namespace Telbetor.Devices.Products.Communication.Eeprom.Families.MIC2501;

/// <summary>
/// ID возможных режимов измерителя
/// </summary>
public enum MeasureTypeEnum : int
{
    /// <summary>
    /// Calibration is 0, so default(MeasureTypeEnum) selects calibration.
    /// </summary>
    Calibration = 0,
    Voltmeter   = 1,
    Discharging = 1,
    Riso        = 2,
    RCont       = 3,
}
