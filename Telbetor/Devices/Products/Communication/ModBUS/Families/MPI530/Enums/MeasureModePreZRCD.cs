/*
 * Mode for the Z/RCD pre-measurement: normal as 0, thumb calibration as 1.
 */
namespace Telbetor.Devices.Products.Communication.ModBUS.Families.MPI530.Enums
{
    public enum MeasureModePreZRCD : ushort
    {
        Normal = 0, 
        ThumbCalibration = 1,
    }
}
