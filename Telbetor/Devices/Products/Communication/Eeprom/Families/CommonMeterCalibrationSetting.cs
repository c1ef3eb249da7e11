namespace Telbetor.Devices.Products.Communication.Eeprom.Families;

/// <summary>
/// Calibration points shared by the MPI installation meters: each names the range or generator
/// being calibrated.
/// </summary>
public enum CommonMeterCalibrationSetting
{
    Battery,
    PreVoltageLN50V,
    PreVoltageLN500V,
    PreVoltageLPe5V,
    PreVoltageLPe20V,
    PreVoltageLPe50V,
    PreVoltageLPe500V,
    PreVoltageNPe5V,
    PreVoltageNPe20V,
    PreVoltageNPe50V,
    PreVoltageNPe500V,
    ThumbTack,
    LoopVoltLN,
    LoopVoltLPe,
    LoopVoltNPe,
    LoopVoltUp,
    RcontVoltagePlusLow,
    RcontVoltagePlusHigh,
    RcontVoltageMinusLow,
    RcontVoltageMinusHigh,
    RContCurrent,
    RxCurrent,
    RisoVoltage600V,
    RisoVoltage1200V,
    RisoCurrent0,
    RisoCurrent1,
    RisoCurrent2,
    RisoCurrent3,
    ReCurrent,
    RcdGenerator5mA,
    RcdGenerator500mA,
    RcdRe100,
    RcdRe166,
    RcdRe500,
    RcdRe1660,
    RcdRe3333,
    RcdRe5000
}
