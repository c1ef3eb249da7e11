/*
 * Controller type for P-4; inherits everything from OfflineDeviceSerialController, adding only
 * storage name, description key and AlwaysOpen access time.
 */
using Telbetor.ComponentModel;
using Telbetor.Devices.Products.Communication.OffLine;
using Telbetor.SF;

namespace Telbetor.Devices.Products.Major.Offline.P4
{
    [ComponentDataStoragePlace("P4SerialController")]
    [ComponentDescription("CID_P4SerialController")]
    [DeviceControllerOpenAccessTime(DeviceControllerOpenAccessTime.AlwaysOpen)]
    public class P4SerialController : OfflineDeviceSerialController
    {
    }
}
