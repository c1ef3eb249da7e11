/*
 * Four knob positions take 1 to 4 implicitly, and None stays 0.
 */
namespace Telbetor.Devices.Products.Major.MIC.MIC2ObvoLix.MIC5;
public enum MIC5KnobPosition
{
    None = 0,
    Knob_Riso_250V,
    Knob_Riso_500V,
    Knob_Rcont,
    Knob_U
}
