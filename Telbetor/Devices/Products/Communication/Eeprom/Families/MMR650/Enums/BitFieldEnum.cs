namespace Telbetor.Devices.Products.Communication.Eeprom.Families.MMR650.Enums;

/// <summary>
/// Перечисление номера бита
/// </summary>
public enum BitFieldEnum : byte
{
    /// <summary>
    /// Each value is a bit number from 0 to 7, so the mask is 1 &lt;&lt; value.
    /// </summary>
    BIT0 = 0,
    BIT1,
    BIT2,
    BIT3,
    BIT4,
    BIT5,
    BIT6,
    BIT7,
}
