/*
 * Values run from -5 to 6, and the last five entries are negative. None and KnobAuto are both 0,
 * so they compare equal and cannot be told apart.
 */
namespace Telbetor.Devices.Products.Major.MPI.MPI530;
public enum MPI530KnobPosition
{
    None = 0,
    KnobAuto = 0,
    KnobIA = 1,
    KnobtA = 2,
    KnobRE = 3,
    KnobRISO = 4,
    KnobLogger = 5,
    KnobMEM = 6,
    KnobL1L2L3 = -5,
    KnobRxRPlusMinus200mA = -4,
    KnobZLPERCD = -3,
    KnobZLPEULPE = -2,
    KnobZLNLLULNLL = -1,
}
