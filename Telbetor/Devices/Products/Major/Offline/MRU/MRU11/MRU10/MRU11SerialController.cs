/*
 * Controller type MRU11 uses; inherits everything from OfflineDeviceSerialController and adds only
 * storage name, description key and AlwaysOpen access time.
 */
using Telbetor.ComponentModel;
using Telbetor.Devices.Products.Communication.OffLine;
using Telbetor.SF;

namespace Telbetor.Devices.Products.Major.Offline.MRU.MRU11.MRU10
{
    [ComponentDataStoragePlace("MRU11SerialController")]
    [ComponentDescription("CID_MRU11SerialController")]
    [DeviceControllerOpenAccessTime(DeviceControllerOpenAccessTime.AlwaysOpen)]
    public class MRU11SerialController : OfflineDeviceSerialController
    {
    }
}
