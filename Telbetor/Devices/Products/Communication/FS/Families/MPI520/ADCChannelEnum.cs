/*
 * Eight ADC channel codes, each a single bit from 0x01 to 0x80, so several fit into one byte mask;
 * the enum carries no Flags attribute.
 */
namespace Telbetor.Devices.Products.Communication.FS.Families.MPI520
{
    public enum ADCChannelEnum
    {
        CHANNEL_0 = 0x01,
        CHANNEL_1 = 0x02,
        CHANNEL_2 = 0x04,
        CHANNEL_3 = 0x08,
        CHANNEL_4 = 0x10,
        CHANNEL_5 = 0x20,
        CHANNEL_6 = 0x40,
        CHANNEL_7 = 0x80
    }
}
