/*
 * Matches MIC5005's list with Knob_Rcont added, so Knob_SV is 10 and Knob_Rcont is 11.
 */
namespace Telbetor.Devices.Products.Major.MIC.MIC5010;
public enum MIC5010KnobPosition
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
    Knob_SV,
    Knob_Rcont
}
