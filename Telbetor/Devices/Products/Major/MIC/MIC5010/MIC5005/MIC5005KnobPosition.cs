/*
 * Values run implicitly from Knob_50_5000V at 2 up to Knob_SV at 10.
 */
namespace Telbetor.Devices.Products.Major.MIC.MIC5010.MIC5005;
public enum MIC5005KnobPosition
{
    None = 0,
    Knob_MEM = 1,
    Knob_50_5000V = 2,
    Knob_100V,
    Knob_250V,
    Knob_500V,
    Knob_1000V,
    Knob_2500V,
    Knob_5000V,
    Knob_DD,
    Knob_SV
}
