namespace Telbetor.Devices.Products.Communication.Eeprom.Families.MMR650.Enums;

/// <summary>
/// Метод измерения
/// </summary>
public enum MeterMeasureMethodEnum : byte
{
    /// <summary>
    /// SINGLE is 0, so default(MeterMeasureMethodEnum) is single measurement.
    /// </summary>
    CONTINOUS = 0x01,
    SINGLE = 0x00
}
