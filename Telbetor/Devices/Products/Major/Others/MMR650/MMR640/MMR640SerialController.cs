/*
 * Serial controller for the MMR640 that adds nothing of its own, so it carries exactly the 60
 * parameter addresses set up by MMR650PatternSerialController.
 */
using Telbetor.ComponentModel;
using Telbetor.Devices.Products.Communication.Eeprom.Families.MMR650;
using Telbetor.SF;

namespace Telbetor.Devices.Products.Major.Others.MMR650.MMR640;

[ComponentDataStoragePlace("MMR640SerialController")]
[ComponentDescription("CID_MMR640SerialController")]
[DeviceControllerOpenAccessTime(DeviceControllerOpenAccessTime.AfterDeviceRecognized)]
public class MMR640SerialController : MMR650PatternSerialController
{
    public MMR640SerialController()
    {
    }
}
