namespace Telbetor.Devices.Products.Communication.Eeprom.Families.MMR650.Enums;

/// <summary>
/// Тип испытуемого объекта (измеряемого параметра)
/// </summary>
public enum ObjectTypeEnum : byte
{
    /// <summary>
    /// INDUCTOR is 0, so default(ObjectTypeEnum) is inductor and not resistance.
    /// </summary>
    RESISTANCE = 0x01,
    INDUCTOR   = 0x00,
    VALVE_CLOSED_MEASURE = 0x02
}
