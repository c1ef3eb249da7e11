/*
 * Eleven explicit positions take 1 to 11. From KnobMEM on, each value is one below the matching
 * MPI520 value.
 */
namespace Telbetor.Devices.Products.Major.MPI.MPI525;
public enum MPI525KnobPosition
{
    None = 0,
    KnobAuto = 1,
    KnobIA = 2,
    KnobtA = 3,
    KnobRE = 4,
    KnobRISO = 5,
    KnobMEM = 6,
    KnobL1L2L3 = 7,
    KnobRxRPlusMinus200mA = 8,
    KnobZLPERCD = 9,
    KnobZLPEULPE = 10,
    KnobZLNLLULNLL = 11
}
