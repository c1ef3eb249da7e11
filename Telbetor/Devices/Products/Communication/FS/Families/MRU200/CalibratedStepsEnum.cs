namespace Telbetor.Devices.Products.Communication.FS.Families.MRU200;

/// <summary>
/// Lists MRU200 calibration steps numbered 0 to 11 in order; RTC jumps to 21, leaving 12 to 20
/// unnamed.
/// </summary>
public enum CalibratedStepsEnum
{
    SERIAL_NUMBER,
    LOWBAT,
    GENERATOR,
    U_SE,
    U_SES,
    IAC_RE2P,
    IAC_RE3P_CLAMPS,
    IRMS_HARD_CLAMPS,
    IRMS_FLEX_CLAMPS,
    UPRE_RMS,
    IMPACT,
    AUTOZERO,
    RTC = 21
}
