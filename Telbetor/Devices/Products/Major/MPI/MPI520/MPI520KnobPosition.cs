/*
 * Twelve explicit positions take 1 to 12. MPI525 has the same names without KnobUIPQSfcosFi, so
 * its values from KnobMEM on are one lower.
 */
namespace Telbetor.Devices.Products.Major.MPI.MPI520;
public enum MPI520KnobPosition
{
    None = 0,
    KnobAuto = 1,
    KnobIA = 2,
    KnobtA = 3,
    KnobRE = 4,
    KnobRISO = 5,
    KnobUIPQSfcosFi = 6,
    KnobMEM = 7,
    KnobL1L2L3 = 8,
    KnobRxRPlusMinus200mA = 9,
    KnobZLPERCD = 10,
    KnobZLPEULPE = 11,
    KnobZLNLLULNLL = 12
}
