namespace Telbetor.Devices.Products.Communication.Eeprom.Families.PAT.PAT8XX.PAT815;
/// <summary>
/// Normal modes use 10 averaging parameters and 10 periods. The flash test uses 5 periods.
/// </summary>
public static class ConstansPAT815
{
    /// <summary>
    /// Number of parameters at the conversion (averaging)
    /// for the LINE, MEAS modes
    /// </summary>
    public const byte NumberParametersNormal = 10;

    /// <summary>
    /// Number of averaging measurements to the meter shows the
    /// for measurement modes: LINE, MEAS
    /// </summary>
    public const byte NumberofPeriodsNormal = 10;

    public const byte NumberofPeriodsFlash = 5;
}
