/*
 * Controller type LXP2 uses; inherits everything from OfflineDeviceSerialController and adds only
 * storage name, description key and AlwaysOpen access time.
 */
using Telbetor.ComponentModel;
using Telbetor.Devices.Products.Communication.OffLine;
using Telbetor.SF;

namespace Telbetor.Devices.Products.Major.Offline.LP.LXP2
{
    [ComponentDataStoragePlace("LXP2SerialController")]
    [ComponentDescription("CID_LXP2SerialController")]
    [DeviceControllerOpenAccessTime(DeviceControllerOpenAccessTime.AlwaysOpen)]
    public class LXP2SerialController : OfflineDeviceSerialController
    {
    }
}
