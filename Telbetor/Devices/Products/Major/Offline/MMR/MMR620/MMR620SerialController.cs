/*
 * Controller type MMR620 uses; inherits everything from OfflineDeviceSerialController and adds
 * only storage name, description key and AlwaysOpen access time.
 */
using Telbetor.ComponentModel;
using Telbetor.Devices.Products.Communication.OffLine;
using Telbetor.SF;

namespace Telbetor.Devices.Products.Major.Offline.MMR.MMR620
{
    [ComponentDataStoragePlace("MMR620SerialController")]
    [ComponentDescription("CID_MMR620SerialController")]
    [DeviceControllerOpenAccessTime(DeviceControllerOpenAccessTime.AlwaysOpen)]
    public class MMR620SerialController : OfflineDeviceSerialController
    {
    }
}
