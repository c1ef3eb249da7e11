/*
 * Base for products driven by a single controller type: ProduceControllers registers only
 * TDeviceController, and Realizer views the inherited Controller as that type, yielding null when
 * it holds another type.
 */
using System.Collections.ObjectModel;

namespace Telbetor.Devices.Products;

public abstract class Product<TDeviceController> : ParameterizedControlledDevice<ControlledDeviceSettings>
    where TDeviceController : DeviceController, IDiscoverableDeviceController, new()
{
    public abstract int DeviceSystemId { get; }

    public TDeviceController Realizer
    {
        get => Controller as TDeviceController;
        set => Controller = value;
    }

    #region NodeControllable Members

    protected override Collection<Type> ProduceControllers()
    {
        return new Collection<Type>(new[] {typeof(TDeviceController)});
    }

    #endregion
}
