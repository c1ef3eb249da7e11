/*
 * Adds an operator-entered device name. When it is not empty, ManualDeviceController reports it in
 * discovery instead of the controller name.
 */
using System.ComponentModel;
using Telbetor.ComponentModel;
using Telbetor.Security;

namespace Telbetor.Devices;

[RefreshProperties(RefreshProperties.All)]
public class ManualSimpleControllerSettings : ManualControllerSettings
{
    [GlobalizedProperty("C_ManualDeviceName", "C_ManualDeviceName", "C_CategoryDevices")]
    [RefreshProperties(RefreshProperties.All)]
    public string DeviceName
    {
        get;
        set;
    }
}
