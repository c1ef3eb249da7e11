/*
 * Declares the PAT85 serial controller, which adds no members and inherits all its behavior from
 * PAT86PatternSerialController; only its storage name, description key and Permanently access-time
 * attributes are set here.
 */
using Telbetor.Devices.Products.Communication.Eeprom.Families.PAT.PAT86;
using Telbetor.ComponentModel;
using Telbetor.SF;

namespace Telbetor.Devices.Products.Major.PAT.PAT86.PAT85
{
    [ComponentDataStoragePlace("PAT85SerialController")]
    [ComponentDescription("CID_PAT85SerialController")]
    [DeviceControllerOpenAccessTime(DeviceControllerOpenAccessTime.Permanently)]
    public class PAT85SerialController : PAT86PatternSerialController
    {
    }
}
