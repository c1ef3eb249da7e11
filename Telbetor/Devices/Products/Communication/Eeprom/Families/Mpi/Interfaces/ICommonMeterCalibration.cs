namespace Telbetor.Devices.Products.Communication.Eeprom.Families;

/// <summary>
/// Calibration of an installation meter by its CommonMeterCalibrationSetting points: set the
/// meter up for a point, measure it unscaled or scaled, and name the A and B coefficients the
/// point stores.
/// </summary>
public interface ICommonMeterCalibration
{
    void SetCalibrationSetting(CommonMeterCalibrationSetting calibrationSetting);

    RmsAvgResult MeasureNoScale(CommonMeterCalibrationSetting calibrationSetting);

    RmsAvgResult MeasureScaleCombined(CommonMeterCalibrationSetting calibrationSetting);

    string CoeffAName(CommonMeterCalibrationSetting calibrationSetting);

    string CoeffBName(CommonMeterCalibrationSetting calibrationSetting);
}
