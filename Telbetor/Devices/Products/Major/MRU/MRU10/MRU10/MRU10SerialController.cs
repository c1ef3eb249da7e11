/*
 * Adds nothing to MRU10PatternSerialController, so this controller knows only the 23 parameter
 * offsets that base registers, without the COEFF_U_SES entries other variants add.
 */
using Telbetor.ComponentModel;
using Telbetor.Devices.Products.Communication.Eeprom.Families.MRU.MRU10;
using Telbetor.SF;

namespace Telbetor.Devices.Products.Major.MRU.MRU10.MRU10
{
    [ComponentDataStoragePlace(nameof(MRU10SerialController))]
    [ComponentDescription("CID_" + nameof(MRU10SerialController))]
    [DeviceControllerOpenAccessTime(Telbetor.SF.DeviceControllerOpenAccessTime.Delayed)]
    public class MRU10SerialController : MRU10PatternSerialController
    {
    }
}
