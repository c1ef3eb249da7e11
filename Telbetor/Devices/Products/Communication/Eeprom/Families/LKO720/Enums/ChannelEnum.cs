/*
 * Byte channel codes for SetAmplifierTest; 0 selects no channel.
 */
namespace Telbetor.Devices.Products.Communication.Eeprom.Families.LKO720.Enums;

public enum ChannelEnum : byte
{
    NO_CHANNEL_SELECTED = 0,
    CHANNEL_X = 1,
    CHANNEL_Y = 2,
    CHANNEL_Z = 3,
    CHANNEL_AUX = 4
}
