namespace Telbetor.Devices.Products.Communication.Eeprom.Families.MMR650.Enums;

/// <summary>
/// Список ID усилений v2 в соответсвии с ТЗ
/// </summary>
public enum CurrentGainEnum : ushort
{
    /// <summary>
    /// The high byte is always 0x01, and the low byte is the gain step. For example, GAIN_0_125 has
    /// a low byte of 0 and GAIN_4 has a low byte of 5.
    /// </summary>
    GAIN_0_125 = 0x0100,
    GAIN_0_25 = 0x0101,
    GAIN_0_5 = 0x0102,
    GAIN_1 = 0x0103,
    GAIN_2 = 0x0104,
    GAIN_4 = 0x0105,
    GAIN_8 = 0x0106,
    GAIN_16 = 0x0107,
    GAIN_32 = 0x0108,
    GAIN_64 = 0x0109,
    GAIN_128 = 0x010A
}
