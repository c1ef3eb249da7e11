namespace Telbetor.Devices.Products.Communication.Eeprom.Families.PAT.PAT98;

/// <summary>
/// Device names the boards of the PAT-9x meters (PAT-97, PAT-98) report, one list per board.
/// </summary>
public static class PAT9XConsts
{
    public static readonly string[] Pat9xMbMeterDeviceNames = { "PAT-9x", "PAT-97", "PAT-98", "PAT-97R", "PAT9x" };

    public static readonly string[] Pat9xMpiMeterDeviceNames = { "PAT-9x", "PAT-97", "PAT-98", "PAT-97R", "PAT9x" };

    public static readonly string[] Pat9xCcMeterDeviceNames = { "PAT-9x", "PAT-97", "PAT-98", "PAT-97R", "PAT9x" };

    public static readonly string[] Pat9xCuMeterDeviceNames = { "PAT-9x", "PAT-97", "PAT-98", "PAT-97R", "PAT9x" };

    /// <summary>
    /// The flash test board may also report its own name.
    /// </summary>
    public static readonly string[] Pat9xFtMeterDeviceNames = { "PAT-9x", "PAT-98", "PAT9x", "FT01", "FT0x" };
}
