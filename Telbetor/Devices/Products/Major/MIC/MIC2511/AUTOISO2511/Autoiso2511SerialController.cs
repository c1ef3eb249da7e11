/*
 * Closes the generic AUTOISO2511 serial controller over its serial port communication and frame
 * builder, giving the product a concrete type; the attributes set its storage place, description
 * key and software open-access time.
 */
using Telbetor.ComponentModel;
using Telbetor.Devices.Products.Communication.Eeprom.Families.MIC2511.AUTOISO2511;
using Telbetor.SF;

namespace Telbetor.Devices.Products.Major.MIC.MIC2511.AUTOISO2511
{
    [ComponentDataStoragePlace("AUTOISO2511")]
    [ComponentDescription("CID_AUTOISO2511SerialController")]
    [DeviceControllerOpenAccessTime(DeviceControllerOpenAccessTime.Software)]
    public class Autoiso2511SerialController : Autoiso2511SerialController<Autoiso2511SerialPortCommunication<Autoiso2511FrameBuilder>, Autoiso2511FrameBuilder>
    {
        public Autoiso2511SerialController()
        {
        }
    }

}
