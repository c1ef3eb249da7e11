/*
 * Serial controller for the MMR650 with an empty constructor, so its parameter map is just the 60
 * entries at addresses 512 to 748 added by the base class.
 */
using Telbetor.ComponentModel;
using Telbetor.Devices.Products.Communication.Eeprom.Families.MMR650;
using Telbetor.SF;

namespace Telbetor.Devices.Products.Major.Others.MMR650.MMR650;

[ComponentDataStoragePlace("MMR650SerialController")]
[ComponentDescription("CID_MMR650SerialController")]
[DeviceControllerOpenAccessTime(DeviceControllerOpenAccessTime.AfterDeviceRecognized)]
public class MMR650SerialController : MMR650PatternSerialController
{
    public MMR650SerialController()
    {
    }
}
