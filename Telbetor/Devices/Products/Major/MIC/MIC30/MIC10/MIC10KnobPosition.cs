/*
 * Nine knob positions are numbered 1 to 9 implicitly, and None is 0.
 */
namespace Telbetor.Devices.Products.Major.MIC.MIC30.MIC10;
public enum MIC10KnobPosition
{
    None = 0,
    KnobU,
    Knob50V,
    Knob100V,
    Knob250V,
    Knob500V,
    Knob1000V,
    KnobRCont,
    KnobRx,
    KnobRZero
}
