/*
 * Controller type MRU21 uses; inherits everything from OfflineDeviceSerialController and adds only
 * storage name, description key and AlwaysOpen access time.
 */
using Telbetor.ComponentModel;
using Telbetor.Devices.Products.Communication.OffLine;
using Telbetor.SF;

namespace Telbetor.Devices.Products.Major.Offline.MRU.MRU21
{
    [ComponentDataStoragePlace("MRU21SerialController")]
    [ComponentDescription("CID_MRU21SerialController")]
    [DeviceControllerOpenAccessTime(DeviceControllerOpenAccessTime.AlwaysOpen)]
    public class MRU21SerialController : OfflineDeviceSerialController
    {
    }
}
