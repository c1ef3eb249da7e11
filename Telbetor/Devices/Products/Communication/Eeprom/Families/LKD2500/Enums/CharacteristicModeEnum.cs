/*
 * Modes sent as the ASCII digits '0' to '3'.
 */
namespace Telbetor.Devices.Products.Communication.Eeprom.Families.LKD2500.Enums;

public enum CharacteristicModeEnum : byte
{
    SinglePeak = 0x30,
    TwinPeak = 0x31,
    AndNull = 0x32,
    TotalField = 0x33
}
