/*
 * Eight knob positions are numbered 1 to 8 implicitly, from Knob_Riso to Knob_Ramp, and None is 0.
 */
namespace Telbetor.Devices.Products.Major.MIC.MIC2511;
public enum MIC2511KnobPosition
{
    None = 0,
    Knob_Riso,
    Knob_RisoESD,
    Knob_Rcont,
    Knob_Rx,
    Knob_U,
    Knob_Temperature,
    Knob_Capacity,
    Knob_Ramp
}
