/*
 * Controller type LXP10A uses; inherits everything from OfflineDeviceSerialController and adds
 * only storage name, description key and AlwaysOpen access time.
 */
using Telbetor.ComponentModel;
using Telbetor.Devices.Products.Communication.OffLine;
using Telbetor.SF;

namespace Telbetor.Devices.Products.Major.Offline.LP.LXP10A
{
    [ComponentDataStoragePlace("LXP10ASerialController")]
    [ComponentDescription("CID_LXP10ASerialController")]
    [DeviceControllerOpenAccessTime(DeviceControllerOpenAccessTime.AlwaysOpen)]
    public class LXP10ASerialController : OfflineDeviceSerialController
    {
    }
}
