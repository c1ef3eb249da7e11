/*
 * Selects measurement ranges; values are explicit, 13 to 19, so default zero matches no member.
 */
namespace Telbetor.Devices.Specialized.Testers.TesterPx.Enums
{
    public enum Ranges
    {
        RangeCurrHv = 13,
        RangeVoltHv = 14,
        
        RangeCurr3F = 15,
        
        RangeVolt3F0 = 16,
        RangeVolt3F1 = 17,

        RangeIlluminance = 18,
        RangeTemperature = 19,
    }
}
