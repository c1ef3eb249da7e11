/*
 * Seven explicit positions take 1 to 7. Several names match MPI502's, but the values differ, for
 * example KnobMEM is 1 here against 7.
 */
namespace Telbetor.Devices.Products.Major.MPI.MPI502.MZC304;
public enum MZC304KnobPosition
{
    None = 0,
    KnobMEM = 1,
    KnobRCont = 2,
    KnobRx = 3,
    KnobUf = 4,
    KnobZLPERCD = 5,
    KnobZLPE = 6,
    KnobZLNZLL = 7
}
