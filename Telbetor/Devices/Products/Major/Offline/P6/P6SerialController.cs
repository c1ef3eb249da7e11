/*
 * Controller type for P-6; inherits everything from OfflineDeviceSerialController, adding only
 * storage name, description key and AlwaysOpen access time.
 */
using Telbetor.ComponentModel;
using Telbetor.Devices.Products.Communication.OffLine;
using Telbetor.SF;

namespace Telbetor.Devices.Products.Major.Offline.P6
{
    [ComponentDataStoragePlace("P6SerialController")]
    [ComponentDescription("CID_P6SerialController")]
    [DeviceControllerOpenAccessTime(DeviceControllerOpenAccessTime.AlwaysOpen)]
    public class P6SerialController : OfflineDeviceSerialController
    {
    }
}
