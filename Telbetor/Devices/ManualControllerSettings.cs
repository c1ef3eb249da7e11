/*
 * Settings for manually operated devices, holding only the serial number the operator enters. The
 * serial starts empty, and SetDefault leaves it unchanged.
 */
using System.ComponentModel;
using Telbetor.ComponentModel;
using Telbetor.Security;

namespace Telbetor.Devices;

[RefreshProperties(RefreshProperties.All)]
public class ManualControllerSettings : DeviceControllerSettings
{
    public ManualControllerSettings()
    {
        DeviceSerialNumber = string.Empty;
    }

    [GlobalizedProperty("C_SerialNumber", "C_SerialNumberDesc", "C_CategoryDevices")]
    [RefreshProperties(RefreshProperties.All)]
    public string DeviceSerialNumber { get; set; }

    public override void SetDefault()
    {
    }
}
