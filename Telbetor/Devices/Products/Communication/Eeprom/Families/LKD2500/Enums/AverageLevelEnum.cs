/*
 * Levels sent as the ASCII digits '0' to '3', which are bytes 0x30 to 0x33.
 */
namespace Telbetor.Devices.Products.Communication.Eeprom.Families.LKD2500.Enums;

public enum AverageLevelEnum : byte
{
    A0 = 0x30,
    A1 = 0x31,
    A2 = 0x32,
    A3 = 0x33
}
