/*
 * Controller type for P-5; inherits everything from OfflineDeviceSerialController, adding only
 * storage name, description key and AlwaysOpen access time.
 */
using Telbetor.ComponentModel;
using Telbetor.Devices.Products.Communication.OffLine;
using Telbetor.SF;

namespace Telbetor.Devices.Products.Major.Offline.P5
{
    [ComponentDataStoragePlace("P5SerialController")]
    [ComponentDescription("CID_P5SerialController")]
    [DeviceControllerOpenAccessTime(DeviceControllerOpenAccessTime.AlwaysOpen)]
    public class P5SerialController : OfflineDeviceSerialController
    {
    }
}
