/*
 * Ten knob positions take explicit values 1 to 10. KnobRISOPV at 1 and KnobRiso at 9 are separate
 * entries.
 */
namespace Telbetor.Devices.Products.Major.Others.PVM;

public enum PVMKnobPosition
{
    None = 0,
    KnobRISOPV = 1,
    KnobIsc = 2,
    KnobUoc = 3,
    KnobAuto = 4,
    KnobIclamps = 5,
    KnobRcont = 6,
    KnobRx = 7,
    KnobDiode = 8,
    KnobRiso = 9,
    KnobMEM = 10
}
