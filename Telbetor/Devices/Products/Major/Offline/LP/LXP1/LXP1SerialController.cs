/*
 * Controller type LXP1 uses; inherits everything from OfflineDeviceSerialController and adds only
 * storage name, description key and AlwaysOpen access time.
 */
using Telbetor.ComponentModel;
using Telbetor.Devices.Products.Communication.OffLine;
using Telbetor.SF;

namespace Telbetor.Devices.Products.Major.Offline.LP.LXP1
{
    [ComponentDataStoragePlace("LXP1SerialController")]
    [ComponentDescription("CID_LXP1SerialController")]
    [DeviceControllerOpenAccessTime(DeviceControllerOpenAccessTime.AlwaysOpen)]
    public class LXP1SerialController : OfflineDeviceSerialController
    {
    }
}
