namespace Telbetor.Devices.Products.Communication.Eeprom.Families.PAT.PAT8XX;

/// <summary>
/// The two meter resistances are in ohms: 1 MΩ for AC and 10 MΩ for DC.
/// </summary>
public static class ConstansPAT
{
    /// <summary>
    /// Number of averaging measurements to the meter shows the
    /// </summary>
    public const byte NumberofPeriodsMore = 16;

    public const double MultimeterResistanceAC = 1000000;

    public const double MultimeterResistanceDC = 10000000;
}
