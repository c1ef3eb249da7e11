/*
 * Empty settings for controllers that need no configuration.
 */
using System.ComponentModel;

namespace Telbetor.Devices;

[RefreshProperties(RefreshProperties.All)]
public class NoneControllerSettings : DeviceControllerSettings
{
    public override void SetDefault()
    {
    }
}
