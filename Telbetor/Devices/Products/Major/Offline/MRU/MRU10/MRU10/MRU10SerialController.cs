/*
 * Controller type MRU10 uses; inherits everything from OfflineDeviceSerialController and adds only
 * storage name, description key and AlwaysOpen access time.
 */
using Telbetor.ComponentModel;
using Telbetor.Devices.Products.Communication.OffLine;
using Telbetor.SF;

namespace Telbetor.Devices.Products.Major.Offline.MRU.MRU10.MRU10
{
    [ComponentDataStoragePlace("MRU10SerialController")]
    [ComponentDescription("CID_MRU10SerialController")]
    [DeviceControllerOpenAccessTime(DeviceControllerOpenAccessTime.AlwaysOpen)]
    public class MRU10SerialController : OfflineDeviceSerialController
    {
    }
}
