namespace Telbetor.Devices.Products.Communication.Eeprom.Families.FT.FT01.Enums;

public enum FtFakeDeviceMeasurements
{
    /// <summary>
    /// Implicit numbering from 0; order sets the identifier values.
    /// </summary>
    Uiso,
    Ihv,
    Ic,
    Ir,

    Ibreakdown,
    Ubreakdown,

    I1,
    I2,
    I3,

    PreU,
    PercentFluctuation,

    /// <summary>
    ///     Adapter code (constant) (last time)
    /// </summary>
    AdapterCode,

    /// <summary>
    ///     Adapter states (up to 8 switch) (last time)
    /// </summary>
    AdapterState
}
