using Telbetor.Devices.Products.Communication.CEM.Families.CMP1015PV.Enums;

namespace Telbetor.Devices.Products.Communication.CEM.Families;

/// <summary>
/// Sets what a virtual CEM meter shows: its function and main value.
/// </summary>
public interface IVirtualCemMeasureFunction
{
    void VirtualSetDmmMeasureFunction(DmmMeasureFunction dmmMeasureFunction, float mainMeasurement);
}
