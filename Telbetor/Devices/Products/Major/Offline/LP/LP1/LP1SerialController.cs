/*
 * Controller type LP1 uses; inherits everything from OfflineDeviceSerialController and adds only
 * storage name, description key and AlwaysOpen access time.
 */
using Telbetor.ComponentModel;
using Telbetor.Devices.Products.Communication.OffLine;
using Telbetor.SF;

namespace Telbetor.Devices.Products.Major.Offline.LP.LP1
{
    [ComponentDataStoragePlace("LP1SerialController")]
    [ComponentDescription("CID_LP1SerialController")]
    [DeviceControllerOpenAccessTime(DeviceControllerOpenAccessTime.AlwaysOpen)]
    public class LP1SerialController : OfflineDeviceSerialController
    {
    }
}
