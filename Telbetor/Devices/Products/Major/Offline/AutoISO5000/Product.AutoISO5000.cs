/*
 * Registers an offline product under system id 139 with a literal display name. The paired
 * controller declares nothing of its own and relies entirely on the offline controller base.
 */
using Telbetor.ComponentModel;
using Telbetor.Devices.Products.Communication.OffLine;
using Telbetor.Devices.Products.Major.Properties;
using Telbetor.SF;

namespace Telbetor.Devices.Products.Major.Offline.AutoISO5000;

[ComponentDataStoragePlace("AutoISO5000")]
public class AutoISO5000 : Product<AutoISO5000SerialController>
{
    public override int DeviceSystemId => 139;

    public override string Name => "AutoISO-5000";
}

[ComponentDataStoragePlace("AutoISO5000SerialController")]
[ComponentDescription("CID_AutoISO5000SerialController")]
[DeviceControllerOpenAccessTime(DeviceControllerOpenAccessTime.UnknowUntilProductInformationObtaining)]
public class AutoISO5000SerialController : OfflineDeviceSerialController;
