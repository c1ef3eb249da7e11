/*
 * Current measurement contract: the clamp type is passed when preparing, and the result comes back
 * as the same PowerValuesContainer that IPowerMeasurement returns.
 */
using Telbetor.Devices.Products.Communication.ModBUS.Families.MPI530.Enums;

namespace Telbetor.Devices.Products.Communication.ModBUS.Families.MPI530.Interfaces
{
    public interface ICurrentMeasurement
    {
        void PrepareCurrentMeasurement(ClampType clampType);
        PowerValuesContainer GetCurrentMeasure();
    }
}
