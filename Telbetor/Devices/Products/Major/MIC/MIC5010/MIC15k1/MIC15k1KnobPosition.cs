/*
 * Knob_50_5000V is 2 and later entries count on, so Knob_Fire lands at 12. Inserting an entry
 * shifts every value after it.
 */
namespace Telbetor.Devices.Products.Major.MIC.MIC5010.MIC15k1;
public enum MIC15k1KnobPosition
{
    None = 0,
    Knob_MEM = 1,
    Knob_50_5000V = 2,
    Knob_250V,
    Knob_500V,
    Knob_10000V,
    Knob_15000V,
    Knob_1000V,
    Knob_2500V,
    Knob_5000V,
    Knob_DD,
    Knob_SV,
    Knob_Fire
}
