/*
 * Working modes as the ASCII digits '0' to '4'. The 8 and 32 kHz modes are one lower than the
 * same-named DacOperatingModeEnum values; for example, 8 kHz is 0x30 here but 0x31 there.
 */
namespace Telbetor.Devices.Products.Communication.Eeprom.Families.LKD2500.Enums;

public enum WorkingModeEnum : byte
{
    Mode8kHz = 0x30,
    Mode32kHz = 0x31,
    Power50HzMode = 0x32,
    RadioMode = 0x33,
    Power60HzMode = 0x34
}
