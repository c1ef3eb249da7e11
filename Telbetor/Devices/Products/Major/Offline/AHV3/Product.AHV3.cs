/*
 * Declares an offline product with system id 125 and a name taken from Resources. Its serial
 * controller has no members, so all controller behaviour comes from the offline controller base.
 */
using Telbetor.ComponentModel;
using Telbetor.Devices.Products.Communication.OffLine;
using Telbetor.Devices.Products.Major.Properties;
using Telbetor.SF;

namespace Telbetor.Devices.Products.Major.Offline.AHV3;

[ComponentDataStoragePlace("AHV3")]
public class AHV3 : Product<AHV3SerialController>
{
    public override int DeviceSystemId => 125;

    public override string Name => Resources.AHV3;
}

[ComponentDataStoragePlace("AHV3SerialController")]
[ComponentDescription("CID_AHV3SerialController")]
[DeviceControllerOpenAccessTime(DeviceControllerOpenAccessTime.UnknowUntilProductInformationObtaining)]
public class AHV3SerialController : OfflineDeviceSerialController;
