/*
 * Pre-Re modes 0 to 3; Re4P and resistivity share mode 1.
 */
namespace Telbetor.Devices.Products.Communication.ModBUS.Families.MPI530.Enums
{
    public enum ModePreRe : ushort
    {
        Re3P = 0,
        Re4P_Resistivity = 1,
        Re3PClamps = 2,
        Re2xClamps = 3,
    }
}
