/*
 * Twelve knob positions take explicit values 1 to 12. The four KnobtA entries sit together at 3 to
 * 6.
 */
namespace Telbetor.Devices.Products.Major.MPI.MPI502.MPI502;
public enum MPI502KnobPosition
{
    None = 0,
    KnobAuto = 1,
    KnobIA = 2,
    KnobtA05x = 3,
    KnobtA1x = 4,
    KnobtA2x = 5,
    KnobtA5x = 6,
    KnobMEM = 7,
    KnobRContRx = 8,
    KnobUf = 9,
    KnobZLPERCD = 10,
    KnobZLPE = 11,
    KnobZLNZLL = 12
}
