namespace Telbetor.Devices.Products.Communication.Eeprom.Families.PAT.PAT86.Enums;

/// <summary>
/// Answers of the meter to the upgrade orders.
/// </summary>
public enum PatUpgradeAnswerCodes : byte
{
    /// <summary>
    /// The memory is erased and the meter is in its boot loader (the Eeprom protocol's boot-mode
    /// acknowledgement).
    /// </summary>
    Success = 0x07
}
