/*
 * Controller type MRU30 uses; inherits everything from OfflineDeviceSerialController and adds only
 * storage name, description key and AlwaysOpen access time.
 */
using Telbetor.ComponentModel;
using Telbetor.Devices.Products.Communication.OffLine;
using Telbetor.SF;

namespace Telbetor.Devices.Products.Major.Offline.MRU.MRU30
{
    [ComponentDataStoragePlace("MRU30SerialController")]
    [ComponentDescription("CID_MRU30SerialController")]
    [DeviceControllerOpenAccessTime(DeviceControllerOpenAccessTime.AlwaysOpen)]
    public class MRU30SerialController : OfflineDeviceSerialController
    {
    }
}
