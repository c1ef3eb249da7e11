/*
 * Four knob positions take 1 to 4 implicitly after None at 0.
 */
namespace Telbetor.Devices.Products.Major.MIC.MIC2501;
public enum MIC2501KnobPosition
{
    None = 0,
    Knob_MEM,
    Knob_Riso,
    Knob_Rcont,
    Knob_U
}
