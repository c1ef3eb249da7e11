/*
 * Z measurement contract: preparation takes the function code, the pre-check type and two flags,
 * rpeOnly and plugFlip, and the result comes back as ZMeasureValuesContainer.
 */
using Telbetor.Devices.Products.Communication.ModBUS.Families.MPI530.Containers;
using Telbetor.Devices.Products.Communication.ModBUS.Families.MPI530.Enums;

namespace Telbetor.Devices.Products.Communication.ModBUS.Families.MPI530.Interfaces
{
    public interface IMeasurementZ
    {
        void PrepareZMeasure(MeasureFunctionCodeZ functionCode, MeasureTypePreZRCD measureTypePreZRcd, bool rpeOnly, bool plugFlip);
        ZMeasureValuesContainer GetZMeasure();
    }
}
