/*
 * Controller type MRU120 uses; inherits everything from OfflineDeviceSerialController and adds
 * only storage name, description key and AlwaysOpen access time.
 */
using Telbetor.ComponentModel;
using Telbetor.Devices.Products.Communication.OffLine;
using Telbetor.SF;

namespace Telbetor.Devices.Products.Major.Offline.MRU.MRU120
{
    [ComponentDataStoragePlace("MRU120SerialController")]
    [ComponentDescription("CID_MRU120SerialController")]
    [DeviceControllerOpenAccessTime(DeviceControllerOpenAccessTime.AlwaysOpen)]
    public class MRU120SerialController : OfflineDeviceSerialController
    {
    }
}
