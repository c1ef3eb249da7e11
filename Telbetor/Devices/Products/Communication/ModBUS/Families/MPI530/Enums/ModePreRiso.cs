/*
 * Riso modes 0 to 4, numbered the same way as the mode list in the RisoAutoISOMode register
 * comment.
 */
namespace Telbetor.Devices.Products.Communication.ModBUS.Families.MPI530.Enums
{
    public enum ModePreRiso : int
    {
        Mode_AutoISO3Wires = 0,
        Mode_AutoISO4Wires = 1,
        Mode_AutoISO5Wires = 2,
        Mode_UniSchuko = 3,
        Mode_2Cable = 4,
    }
}
