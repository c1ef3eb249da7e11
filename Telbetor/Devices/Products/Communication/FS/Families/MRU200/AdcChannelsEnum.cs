/*
 * Gives each of eight ADC channels its own bit (CHANNEL_n is 1 << n), so values combine into a
 * mask.
 */
namespace Telbetor.Devices.Products.Communication.FS.Families.MRU200;

public enum AdcChannelsEnum
{
    CHANNEL_0 = 1,
    CHANNEL_1 = 2,
    CHANNEL_2 = 4,
    CHANNEL_3 = 8,
    CHANNEL_4 = 16,
    CHANNEL_5 = 32,
    CHANNEL_6 = 64,
    CHANNEL_7 = 128
}
