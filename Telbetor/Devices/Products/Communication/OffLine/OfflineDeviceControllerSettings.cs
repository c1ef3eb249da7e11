/*
 * Settings type for offline device controllers; its SetDefault override changes nothing.
 */
using System.ComponentModel;

namespace Telbetor.Devices.Products.Communication.OffLine;

[RefreshProperties(RefreshProperties.All)]
public class OfflineDeviceControllerSettings : DeviceControllerSettings
{
    public override void SetDefault()
    {
    }
}
