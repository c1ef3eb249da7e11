/*
 * DAC modes as the ASCII digits '0' to '3', with Off at 0x30.
 */
namespace Telbetor.Devices.Products.Communication.Eeprom.Families.LKD2500.Enums;

public enum DacOperatingModeEnum : byte
{
    Off = 0x30,
    Mode8kHz = 0x31,
    Mode32kHz = 0x32,
    Mode50Hz = 0x33
}
