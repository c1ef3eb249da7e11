namespace Telbetor.Devices.Products.Communication.Eeprom.Families.PAT.PAT9XR;

/// <summary>
/// Contains constant string values for the PAT9xR device.
/// </summary>
public static class PAT9XRConsts
{
    /// <summary>
    /// Represents a constant array of strings that contains the possible names
    /// for devices in the PAT9xR family.
    /// </summary>
    /// <remarks>
    /// These device names are used to identify devices within the PAT9xR family.
    /// </remarks>
    public static readonly string[] Pat9xrMeterDeviceNames =
    {
        "PAT9xR",
        "PAT95R",
        "PAT96R",
        "PAT97",
        "PAT97R",
        "PAT98",
        "PAT9x"
    };
}
