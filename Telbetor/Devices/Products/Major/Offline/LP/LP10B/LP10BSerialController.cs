/*
 * Controller type LP10B uses; inherits everything from OfflineDeviceSerialController and adds only
 * storage name, description key and AlwaysOpen access time.
 */
using Telbetor.ComponentModel;
using Telbetor.Devices.Products.Communication.OffLine;
using Telbetor.SF;

namespace Telbetor.Devices.Products.Major.Offline.LP.LP10B
{
    [ComponentDataStoragePlace("LP10BSerialController")]
    [ComponentDescription("CID_LP10BSerialController")]
    [DeviceControllerOpenAccessTime(DeviceControllerOpenAccessTime.AlwaysOpen)]
    public class LP10BSerialController : OfflineDeviceSerialController
    {
    }
}
