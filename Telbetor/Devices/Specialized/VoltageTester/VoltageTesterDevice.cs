using Telbetor.ComponentModel;
using Telbetor.Devices.Specialized.Properties;

namespace Telbetor.Devices.Specialized.VoltageTester;

/// <summary>
/// Voltage tester device class.
/// </summary>
[ComponentDataStoragePlace("VoltageTester")]
public class VoltageTesterDevice : ParameterizedControlledFunctionalityDevice<ControlledDeviceSettings,
    IVoltageTesterFunctionality>,
    IDeviceTypeIdentification
{
    /// <summary>
    /// Gets the voltage tester driver.
    /// </summary>
    /// <value>The driver.</value>
    public override IVoltageTesterFunctionality Realizer => Controller as IVoltageTesterFunctionality;

    /// <summary>
    /// Gets a textual name for current device instance.
    /// </summary>
    /// <value></value>
    /// <returns></returns>
    public override string Name => Resources.C_VoltageTester;

    /// <summary>
    /// Gets the device type identifier for the specified device.
    /// </summary>
    /// <returns></returns>
    public DeviceTypes DeviceTypeId()
    {
        // This is a constant, so every instance reports the same type no matter which controller
        // is attached.
        return DeviceTypes.VoltageTester;
    }
}
