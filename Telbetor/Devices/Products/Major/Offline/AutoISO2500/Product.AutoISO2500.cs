/*
 * Declares an offline product with system id 99 and a literal display name. Its controller class
 * adds no members, so all communication behaviour is inherited from the offline controller base.
 */
using Telbetor.ComponentModel;
using Telbetor.Devices.Products.Communication.OffLine;
using Telbetor.Devices.Products.Major.Properties;
using Telbetor.SF;

namespace Telbetor.Devices.Products.Major.Offline.AutoISO2500;

[ComponentDataStoragePlace("AutoISO2500")]
public class AutoISO2500 : Product<AutoISO2500SerialController>
{
    public override int DeviceSystemId => 99;

    public override string Name => "AutoISO-2500";
}

[ComponentDataStoragePlace("AutoISO2500SerialController")]
[ComponentDescription("CID_AutoISO2500SerialController")]
[DeviceControllerOpenAccessTime(DeviceControllerOpenAccessTime.UnknowUntilProductInformationObtaining)]
public class AutoISO2500SerialController : OfflineDeviceSerialController;
