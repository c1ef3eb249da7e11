/*
 * Power contract shaped like ICurrentMeasurement: prepare with a ClampType, then read back a
 * PowerValuesContainer.
 */
using Telbetor.Devices.Products.Communication.ModBUS.Families.MPI530.Enums;

namespace Telbetor.Devices.Products.Communication.ModBUS.Families.MPI530.Interfaces
{
    public interface IPowerMeasurement
    {
        void PreparePowerMeasurement(ClampType clampType);
        PowerValuesContainer GetPowerMeasure();
    }
}
