/*
 * Byte input source selectors for SetAmplifierTest, numbered 0 to 3.
 */
namespace Telbetor.Devices.Products.Communication.Eeprom.Families.LKO720.Enums;

public enum MuxEnum : byte
{
    INTERNAL_ANTENNA = 0,
    CONTACT_PROBE = 1,
    NON_CONTACT_PROBE = 2,
    CLAMPS_PROBE = 3
}
