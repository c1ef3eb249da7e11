/*
 * Concrete serial controller for the charger/USB board that also owns an EMC controller bound to
 * itself.
 */
using Telbetor.ComponentModel;
using Telbetor.Devices.Interfaces.Emc;
using Telbetor.Devices.Products.Communication.Eeprom.Families.MIC2511.ChargerUsbBoard;
using Telbetor.SF;

namespace Telbetor.Devices.Products.Major.MIC.MIC2511.ChargerUsbBoard
{
    [ComponentDataStoragePlace("MIC2511CUSerialController")]
    [ComponentDescription("CID_MIC2511CUSerialController")]
    [DeviceControllerOpenAccessTime(DeviceControllerOpenAccessTime.Software)]
    public class MIC2511ChargerUsbBoardSerialController : MIC2511ChargerUsbBoardSerialController<MIC2511ChargerUsbBoardSerialPortCommunication<MIC2511ChargerUsbBoardFrameBuilder>, MIC2511ChargerUsbBoardFrameBuilder>
    {
        public MIC2511ChargerUsbBoardSerialController()
        {
            // Passing this ties the EMC controller to this serial controller instance; it is
            // created once here, and the getter-only property keeps it fixed.
            EmcController = new MIC2511ChargerUsbBoardEmcController(this);
        }

        public IEmcOrders EmcController { get; }
    }

}
