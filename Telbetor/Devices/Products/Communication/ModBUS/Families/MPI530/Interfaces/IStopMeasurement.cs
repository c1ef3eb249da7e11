/*
 * Contract with a single stop call that takes no arguments.
 */
namespace Telbetor.Devices.Products.Communication.ModBUS.Families.MPI530.Interfaces
{
    public interface IStopMeasurement
    {
        void StopMeasurement();
    }
}
