/*
 * Holds a single ADC channel number, LowBat, valued 0x2, which is 2.
 */
namespace Telbetor.Devices.Products.Major.MIC.MIC2ObvoLix.Enums;
public enum AdcChannels
{
    LowBat = 0x2
}
