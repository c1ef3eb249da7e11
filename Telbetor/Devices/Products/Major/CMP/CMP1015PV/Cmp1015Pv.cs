/*
 * Exposes the Cmp1015Pv module as a product by passing virtual-mode state, communication
 * callbacks, measurements and the virtual DMM measure function straight to Realizer, the
 * controller held by the Product base. DeviceSystemId and SetEvent throw NotSupportedException, so
 * callers must not use them for this product.
 */
using Telbetor.Devices.Products.Communication.CEM.Families;
using Telbetor.Devices.Products.Communication.CEM.Families.CMP1015PV.Enums;
using Telbetor.Devices.ElvaLix;
using Telbetor.Devices.ElvaLix.Containers;
using Telbetor.Devices.Products.Major.Properties;

namespace Telbetor.Devices.Products.Major.CMP.CMP1015PV;

public class Cmp1015Pv : 
    Product<Cmp1015PvController>,
    IMeasurementsContainer,
    IMeterEvent,
    IVirtualableModule,
    IVirtualCemMeasureFunction
{
    public override int DeviceSystemId => throw new NotSupportedException();

    public override string Name => Resources.CMP1015PV;

    public bool VirtualModule
    {
        get => Realizer.VirtualModule;
        set => Realizer.VirtualModule = value;
    }

    /// <summary>
    /// Both callbacks go to Realizer unchanged; this class keeps no reference to them.
    /// </summary>
    public void AttachCommunication(Action<string> measureObtained, Action<bool> connectedChanged)
    {
        Realizer.AttachCommunication(measureObtained, connectedChanged);
    }

    public MeasurementsContainer GetMeasurments()
    {
        return Realizer.Measurements;
    }

    public void SetEvent(EventContainer eventContainer)
    {
        throw new NotSupportedException();
    }

    public void VirtualSetDmmMeasureFunction(DmmMeasureFunction dmmMeasureFunction, float mainMeasurement)
    {
        Realizer.VirtualSetDmmMeasureFunction(dmmMeasureFunction, mainMeasurement);
    }
}
