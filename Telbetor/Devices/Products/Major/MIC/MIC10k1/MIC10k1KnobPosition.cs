/*
 * Knob positions are numbered implicitly from 1 after None at 0, ending with Knob_Rcont at 12.
 */
namespace Telbetor.Devices.Products.Major.MIC.MIC10k1;
public enum MIC10k1KnobPosition
{
    None = 0,
    Knob_MEM,
    Knob_50_5000V,
    Knob_250V,
    Knob_500V,
    Knob_10000V,
    Knob_1000V,
    Knob_2500V,
    Knob_5000V,
    Knob_DD,
    Knob_SV,
    Knob_Fire,
    Knob_Rcont
}
