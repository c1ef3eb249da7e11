/*
 * Six knob positions take values 1 to 6, and None is 0.
 */
namespace Telbetor.Devices.Products.Major.MIC.MIC2500;
public enum MIC2500KnobPosition
{
    None = 0,
    KnobBattery = 1,
    KnobMEM = 2,
    KnobRISO = 3,
    KnobR = 4,
    KnobUDC = 5,
    KnobUAC = 6,
}
