/*
 * Declares the PAT86 serial controller, which adds no members and inherits all its behavior from
 * PAT86PatternSerialController; only its storage name, description key and Permanently access-time
 * attributes are set here.
 */
using Telbetor.ComponentModel;
using Telbetor.Devices.Products.Communication.Eeprom.Families.PAT.PAT86;
using Telbetor.SF;

namespace Telbetor.Devices.Products.Major.PAT.PAT86.PAT86
{
    [ComponentDataStoragePlace("PAT86SerialController")]
    [ComponentDescription("CID_PAT86SerialController")]
    [DeviceControllerOpenAccessTime(DeviceControllerOpenAccessTime.Permanently)]
    public class PAT86SerialController : PAT86PatternSerialController
    {
    }
}
