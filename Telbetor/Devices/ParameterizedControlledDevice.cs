/*
 * Gives a device a typed settings property and makes it create settings of that type. The getter
 * returns null if the stored settings are of another type.
 */
namespace Telbetor.Devices;


public abstract class ParameterizedControlledDevice<TDeviceSettings> : ControlledDevice where TDeviceSettings : ControlledDeviceSettings, new()
{
    public new TDeviceSettings DeviceSettings
    {
        get => base.DeviceSettings as TDeviceSettings;
        set => base.DeviceSettings = value;
    }

    protected sealed override ControlledDeviceSettings CreateSettings()
    {
        return new TDeviceSettings();
    }
}
