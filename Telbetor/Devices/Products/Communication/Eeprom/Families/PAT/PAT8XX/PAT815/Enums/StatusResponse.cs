namespace Telbetor.Devices.Products.Communication.Eeprom.Families.PAT.PAT8XX.PAT815.Enums;

/// <summary>
/// Lengths of the short replies the meter gives while a measurement runs, as Answer reports them;
/// a full result reply is longer.
/// </summary>
public enum StatusResponse
{
    /// <summary>
    /// A busy code and its CRC.
    /// </summary>
    BUSY = 3,

    /// <summary>
    /// A status word and its CRC: the status of the function (for example a new result).
    /// </summary>
    NEW_RESULT = 4
}
