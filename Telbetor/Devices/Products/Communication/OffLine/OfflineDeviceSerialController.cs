namespace Telbetor.Devices.Products.Communication.OffLine;

/// <summary>
/// Controller for a device with no live link; settings checks and access calls always succeed
/// without touching hardware.
/// </summary>
public abstract class OfflineDeviceSerialController : ParameterizedDeviceController<OfflineDeviceControllerSettings>,
    IDiscoverableDeviceController
{
    public override bool LoadSettings()
    {
        return base.LoadSettings();
    }

    public override bool SaveSettings()
    {
        return base.SaveSettings();
    }

    public override string ValidateSettings()
    {
        // An empty string reports that the settings are valid.
        return string.Empty;
    }

    public override bool ApplySettings()
    {
        return true;
    }

    public override bool OpenAccess(IDeviceControllerUserInterface userInterface)
    {
        // The user interface is kept even though no connection is opened.
        this.UserInterface = userInterface;
        return true;
    }

    public override bool CloseAccess(IDeviceControllerUserInterface userInterface)
    {
        return true;
    }

    /// <summary>
    /// Obtains the device discovery parameters.
    /// </summary>
    /// <returns></returns>
    public DeviceDiscoveryResult ObtainDeviceDiscoveryParameters()
    {
        // Discovery returns an empty result because there is nothing to probe.
        return new DeviceDiscoveryResult();
    }

    /// <summary>
    /// Obtains the device discovery parameters in the background.
    /// </summary>
    /// <returns></returns>
    public DeviceDiscoveryResult ObtainDeviceDiscoveryParametersInBackground()
    {
        return new DeviceDiscoveryResult();
    }

    /// <summary>
    /// Obtains the name of the device.
    /// </summary>
    /// <returns></returns>
    public virtual string ObtainDeviceName()
    {
        // Throws InvalidCastException if Device is not a Device.
        return ((Device)this.Device).Name;
    }
}
