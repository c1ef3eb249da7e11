/*
 * Controller type LXP10B uses; inherits everything from OfflineDeviceSerialController and adds
 * only storage name, description key and AlwaysOpen access time.
 */
using Telbetor.ComponentModel;
using Telbetor.Devices.Products.Communication.OffLine;
using Telbetor.SF;

namespace Telbetor.Devices.Products.Major.Offline.LP.LXP10B
{
    [ComponentDataStoragePlace("LXP10BSerialController")]
    [ComponentDescription("CID_LXP10BSerialController")]
    [DeviceControllerOpenAccessTime(DeviceControllerOpenAccessTime.AlwaysOpen)]
    public class LXP10BSerialController : OfflineDeviceSerialController
    {
    }
}
