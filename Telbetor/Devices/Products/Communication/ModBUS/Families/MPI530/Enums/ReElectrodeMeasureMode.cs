/*
 * Electrode selection: Re, Rh or Rs alone as 0 to 2, or All as 3.
 */
namespace Telbetor.Devices.Products.Communication.ModBUS.Families.MPI530.Enums
{
    public enum ReElectrodeMeasureMode : int
    {
        Re = 0,
        Rh = 1,
        Rs = 2,
        All = 3
    }
}
