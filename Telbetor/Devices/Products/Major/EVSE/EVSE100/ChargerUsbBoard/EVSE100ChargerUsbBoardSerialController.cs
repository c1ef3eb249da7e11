/*
 * Serial controller for the EVSE100 charger USB board. Its constructor creates the EMC order
 * handler once and passes the controller itself in. EmcController is get-only, so the handler
 * cannot be replaced after construction. Unlike the EVSE01 controllers, its open-access attribute
 * is DuringDeviceCommunication.
 */
using Telbetor.Devices.Products.Communication.Eeprom.Families.EVSE.EVSE100.ChargerUsbBoard;
using Telbetor.SF;
using Telbetor.ComponentModel;
using Telbetor.Devices.Interfaces.Emc;

namespace Telbetor.Devices.Products.Major.EVSE.EVSE100.ChargerUsbBoard
{
    [ComponentDataStoragePlace("EVSE100CUSerialController")]
    [ComponentDescription("CID_EVSE100CUSerialController")]
    [DeviceControllerOpenAccessTime(DeviceControllerOpenAccessTime.DuringDeviceCommunication)]
    public class EVSE100ChargerUsbBoardSerialController : EVSE100ChargerUsbBoardSerialController<EVSE100ChargerUsbBoardSerialPortCommunication<EVSE100ChargerUsbBoardFrameBuilder>,
                                                           EVSE100ChargerUsbBoardFrameBuilder>
    {
        public EVSE100ChargerUsbBoardSerialController()
        {
            EmcController = new EVSE100ChargerUsbBoardEmcController(this);
        }

        public IEmcOrders EmcController { get; }
    }
}
