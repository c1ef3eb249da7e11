/*
 * Controller type MMR630 uses; inherits everything from OfflineDeviceSerialController and adds
 * only storage name, description key and AlwaysOpen access time.
 */
using Telbetor.ComponentModel;
using Telbetor.Devices.Products.Communication.OffLine;
using Telbetor.SF;

namespace Telbetor.Devices.Products.Major.Offline.MMR.MMR630
{
    [ComponentDataStoragePlace("MMR630SerialController")]
    [ComponentDescription("CID_MMR630SerialController")]
    [DeviceControllerOpenAccessTime(DeviceControllerOpenAccessTime.AlwaysOpen)]
    public class MMR630SerialController : OfflineDeviceSerialController
    {
    }
}
