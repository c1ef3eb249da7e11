/*
 * Exposes the LoRa radio module as a product. Discovery, naming and controller tests are each
 * passed unchanged to the Realizer of its LoRaSerialController, so every result comes from the
 * controller. The product itself adds only a fixed name and a system id that cannot be read.
 */
using Telbetor.ComponentModel;
using Telbetor.Devices.Interfaces;
using Telbetor.Devices.Products.Communication.Eeprom.Families.LoRa;

namespace Telbetor.Devices.Products.Major.LoRa;

/// <summary>
/// Базовый класс для контроллера LoRa и его производной
/// </summary>
[ComponentDataStoragePlace(nameof(LoRa))]
public partial class LoRa : Product<LoRaSerialController>, IControllerTestability,
    IDiscoverableDeviceController
{
    /// <summary>
    /// Fixed literal, not a localized resource string.
    /// </summary>
    public override string Name => "LoRa-Device";

    /// <summary>
    /// The radio module has no device system id; reading it throws.
    /// </summary>
    public override int DeviceSystemId => throw new NotSupportedException();

    /// <summary>
    /// The foreground and background variants each map to the Realizer call of the same name, and
    /// nothing is kept here between calls.
    /// </summary>
    public DeviceDiscoveryResult ObtainDeviceDiscoveryParameters()
    {
        return Realizer.ObtainDeviceDiscoveryParameters();
    }

    public DeviceDiscoveryResult ObtainDeviceDiscoveryParametersInBackground()
    {
        return Realizer.ObtainDeviceDiscoveryParametersInBackground();
    }

    public string ObtainDeviceName()
    {
        return Realizer.ObtainDeviceName();
    }

    public ControllerTestResult TestClosedController()
    {
        return Realizer.TestClosedController();
    }

    public ControllerTestResult TestClosedControllerInBackground()
    {
        return Realizer.TestClosedControllerInBackground();
    }

    public ControllerTestResult TestOpenedController()
    {
        return Realizer.TestOpenedController();
    }

    public ControllerTestResult TestOpenedControllerInBackground()
    {
        return Realizer.TestOpenedControllerInBackground();
    }
}
