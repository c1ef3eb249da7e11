/*
 * Clamp models as ushort values 0 to 2, the same width as a Modbus register.
 */
namespace Telbetor.Devices.Products.Communication.ModBUS.Families.MPI530.Enums
{
    public enum ClampType : ushort
    {
        C3 = 0,
        C6 = 1,
        F1 = 2,
    }
}
