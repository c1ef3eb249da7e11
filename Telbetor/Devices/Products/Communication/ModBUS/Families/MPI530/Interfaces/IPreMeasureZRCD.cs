/*
 * Z/RCD pre-measurement contract: preparation takes the mode, the check type and the mains type,
 * and the getter returns PreMeasureValuesContainer.
 */
using Telbetor.Devices.Products.Communication.ModBUS.Families.MPI530.Containers;
using Telbetor.Devices.Products.Communication.ModBUS.Families.MPI530.Enums;

namespace Telbetor.Devices.Products.Communication.ModBUS.Families.MPI530.Interfaces
{
    public interface IPreMeasureZRCD
    {
        void PreparePreMeasureZRCD(MeasureModePreZRCD measureMode, MeasureTypePreZRCD measureType, MainsType mainsType);
        PreMeasureValuesContainer GetPreZRCDMeasure();
    }
}
