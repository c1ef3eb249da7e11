/*
 * Declares the iPAT2 serial controller, which adds no members and inherits all its behavior from
 * PAT86PatternSerialController; only its storage name, description key and Permanently access-time
 * attributes are set here.
 */
using Telbetor.Devices.Products.Communication.Eeprom.Families.PAT.PAT86;
using Telbetor.ComponentModel;
using Telbetor.SF;

namespace Telbetor.Devices.Products.Major.PAT.PAT86.IPAT2
{
    [ComponentDataStoragePlace("iPAT2SerialController")]
    [ComponentDescription("CID_iPAT2SerialController")]
    [DeviceControllerOpenAccessTime(DeviceControllerOpenAccessTime.Permanently)]
    public class IPAT2SerialController : PAT86PatternSerialController
    {
    }
}
