/*
 * Controller type MRU200 uses; inherits everything from OfflineDeviceSerialController and adds
 * only storage name, description key and AlwaysOpen access time.
 */
using Telbetor.ComponentModel;
using Telbetor.Devices.Products.Communication.OffLine;
using Telbetor.SF;

namespace Telbetor.Devices.Products.Major.Offline.MRU.MRU200
{
    [ComponentDataStoragePlace("MRU200SerialController")]
    [ComponentDescription("CID_MRU200SerialController")]
    [DeviceControllerOpenAccessTime(DeviceControllerOpenAccessTime.AlwaysOpen)]
    public class MRU200SerialController : OfflineDeviceSerialController
    {
    }
}
