using System;

namespace Telbetor.Devices.Products.Communication.Eeprom.Families.PAT.PAT8XX.PAT805;

/// <summary>
/// Normal modes average 5 parameters over 8 periods. The HV constants are marked obsolete, so the
/// compiler warns wherever they are used.
/// </summary>
public static class ConstansPAT805
{
    /// <summary>
    /// Number of parameters at the conversion (averaging)
    /// for the LINE, MEAS, and SERVICE modes
    /// </summary>
    public const int NumberParametersNormal = 5;

    /// <summary>
    /// Number of averaging measurements to the meter shows the
    /// for measurement modes: LINE, MEAS, SERVICE
    /// </summary>
    public const int NumberofPeriodsNormal = 8;

    /// <summary>
    /// Number of parameters at the conversion (averaging)
    /// for the measurement modes: HV, RCDHV
    /// </summary>
    [Obsolete("This is obsolete and will be removed on the coming Autumn 2022. For anything HV, we now have a new product called PAT815.")]
    public const int NumberParametersHV = 5;

    /// <summary>
    /// Number of averaging measurements to the meter shows the
    /// for measurement modes: HV, RCDHV
    /// </summary>
    [Obsolete("This is obsolete and will be removed on the coming Autumn 2022. For anything HV, we now have a new product called PAT815.")]
    public const int NumberofPeriodsHV = 5;
}
