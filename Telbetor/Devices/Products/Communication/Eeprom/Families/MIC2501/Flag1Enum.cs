namespace Telbetor.Devices.Products.Communication.Eeprom.Families.MIC2501;

/// <summary>
/// ID возможных флаг состояния устройства
/// </summary>
public enum Flag1Enum : ushort
{
    FLAG_LIMIT = 0x0080,
    FLAG_NOISE = 0x0080,
    /// <summary>
    /// These are bit masks in a 16-bit flag word. 0x0004 is bit 2 and 0x0080 is bit 7.
    /// </summary>
    FLAG_UDET = 0x0004
}
