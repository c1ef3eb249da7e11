/*
 * Explicit values run 1 to 12 with KnobMEM first. Unlike MPI502, KnobZLNZLL is 11 and KnobZLPE is
 * 12.
 */
namespace Telbetor.Devices.Products.Major.MPI.MPI505;
public enum MPI505KnobPosition
{
    None = 0,
    KnobMEM = 1,
    KnobAuto = 2,
    KnobIA = 3,
    KnobTA = 4,
    KnobRISO = 5,
    KnobSequence = 6,
    KnobZero = 7,
    KnobRCont = 8,
    KnobRx = 9,
    KnobZLPERCD = 10,
    KnobZLNZLL = 11,
    KnobZLPE = 12,
}
