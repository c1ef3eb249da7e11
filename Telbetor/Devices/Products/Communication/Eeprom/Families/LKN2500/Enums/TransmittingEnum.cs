namespace Telbetor.Devices.Products.Communication.Eeprom.Families.LKN2500.Enums;

/// <summary>
/// ID таблицы трансляции для синус 1кГц.
/// </summary>
public enum TransmittingEnum : byte
{
    /// <summary>
    /// OFF is 0, so default(TransmittingEnum) means transmission is off.
    /// </summary>
    ON = 1,
    OFF = 0
}
