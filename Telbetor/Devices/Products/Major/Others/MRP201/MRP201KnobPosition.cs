/*
 * Eight explicit positions take 1 to 8. Values 1 to 7 match MPI502's, and then KnobUf is 8.
 */
namespace Telbetor.Devices.Products.Major.Others.MRP201;
public enum MRP201KnobPosition
{
    None = 0,
    KnobAuto = 1,
    KnobIA = 2,
    KnobtA05x = 3,
    KnobtA1x = 4,
    KnobtA2x = 5,
    KnobtA5x = 6,
    KnobMEM = 7,
    KnobUf = 8
}
