/*
 * Registers a separate serial controller type for the MIC10 and adds no members. Its EEPROM
 * parameter addresses come from the MIC30PatternSerialController constructor, which runs before
 * this empty one.
 */
using Telbetor.ComponentModel;
using Telbetor.Devices.Products.Communication;
using Telbetor.Devices.Products.Communication.Eeprom.Families.MIC30;
using Telbetor.SF;

namespace Telbetor.Devices.Products.Major.MIC.MIC30
{
    [ComponentDataStoragePlace("MIC10SerialController")]
    [ComponentDescription("CID_MIC10SerialController")]
    [DeviceControllerOpenAccessTime(DeviceControllerOpenAccessTime.OnceToSession)]
    public class MIC10SerialController : MIC30PatternSerialController
    {
        public MIC10SerialController()
        {
        }
    }
}
