/*
 * KnobU is set to 1 and the next ten entries count on from it, so KnobMEM ends at 11.
 */
namespace Telbetor.Devices.Products.Major.MIC.MIC30.MIC30;
public enum MIC30KnobPosition
{
    None = 0,
    KnobU = 1,
    Knob50_1000V,
    Knob50V,
    Knob100V,
    Knob250V,
    Knob500V,
    Knob1000V,
    KnobRCont,
    KnobRx,
    KnobRZero,
    KnobMEM,
}
