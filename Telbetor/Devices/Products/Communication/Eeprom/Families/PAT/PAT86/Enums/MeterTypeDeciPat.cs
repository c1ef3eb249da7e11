namespace Telbetor.Devices.Products.Communication.Eeprom.Families.PAT.PAT86.Enums;

/// <summary>
/// The values are implicit, 0 to 2, so the order of members is their numeric code.
/// </summary>
public enum MeterTypeDeciPat
{
    /// <summary>
    /// PAT9X
    /// </summary>
    PAT9X,

    /// <summary>
    /// MPI-50X
    /// </summary>
    MPI50X,

    /// <summary>
    /// MPI-MP1
    /// </summary>
    MPIMP1
};
