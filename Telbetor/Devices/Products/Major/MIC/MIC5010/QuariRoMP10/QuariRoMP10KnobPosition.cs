/*
 * Has the same names and values as MIC10k1's positions, from Knob_50_5000V at 2 through Knob_Rcont
 * at 12.
 */
namespace Telbetor.Devices.Products.Major.MIC.MIC5010.QuariRoMP10;
public enum QuariRoMP10KnobPosition
{
    None = 0,
    Knob_MEM = 1,
    Knob_50_5000V = 2,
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
