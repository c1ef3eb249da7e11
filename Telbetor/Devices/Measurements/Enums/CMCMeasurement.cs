namespace Telbetor.Devices.Measurements.Enums;

/// <summary>
/// Competitive measurements functions
/// </summary>
public enum CMCMeasurementFunction
{
    /// <summary> Postfix IW01 to CMCMeasurementFunction to recognize current calibrator </summary>
    IW01_VoltageDc = 0,
    /// <summary>
    /// Members are numbered implicitly from IW01_VoltageDc = 0, so inserting or reordering
    /// renumbers every later function.
    /// </summary>
    IW01_CurrentDc,
    IW01_CurrentDcClamps,
    /// <summary>
    /// This IW02 member sits among the IW01 group; its value is 3, not next to the other IW02
    /// entries.
    /// </summary>
    IW02_CurrentDcCalibrators,

    IW01_VoltageAc,
    IW01_CurrentAc,
    IW01_CurrentAcClamps,

    IW01_ResistanceDc,
    IW01_ResitanceIsolationDc,

    IW01_ResistanceAc,
    IW01_ResistanceRe,

    IW02_VoltageDc,
    IW02_CurrentDc,
    IW02_VoltageAc,
    IW02_CurrentAc,
    IW02_ResitanceDc,

    IW03_ResistanceIsolationDc,
    IW04_ResistanceDc,

    IW06_Temperature,

    IW07_ResistanceAc,
    IW07_Impedance,

    IW09_VoltageAc,
    IW09_ResistanceAc,
    IW09_Time,

    IW10_Frequency,
    IW11_PowerAc_kW,
    IW11_PowerAc_kVa,
    UnknownValue,
}


/// <summary>
/// Numbered implicitly from LoopLL = 0; order defines each point's value.
/// </summary>
public enum MeasurementPoints
{
    LoopLL,
    ThermistorLoopLL,
    LoopLN,
    LoopLPE,
    LoopLPERCD,
    LoopLPERCDEV,
    // Where on the installation a loop is measured.
    AtPlug,
    AtDevice,
    AtDeviceBeforeFuse,
    AtFuse,
    AtRCD,
    AtSocket
}
