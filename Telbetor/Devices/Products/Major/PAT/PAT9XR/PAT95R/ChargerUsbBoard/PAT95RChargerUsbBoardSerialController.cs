/*
 * Serial controller for the PAT95R charger/USB board. It reuses the PAT9XR charger board
 * controller and, in its constructor, attaches a PAT9XR charger board EMC controller built on
 * itself.
 */
using Telbetor.ComponentModel;
using Telbetor.Devices.Products.Communication.Eeprom.Families.PAT.PAT9XR;
using Telbetor.Devices.Products.Communication.Eeprom.Families.PAT.PAT9XR.ChargerUsbBoard;
using Telbetor.SF;

namespace Telbetor.Devices.Products.Major.PAT.PAT9XR.PAT95R.ChargerUsbBoard
{
    [ComponentDataStoragePlace("PAT95RCUSerialController")]
    [ComponentDescription("CID_PAT95RCUSerialController")]
    [DeviceControllerOpenAccessTime(DeviceControllerOpenAccessTime.Standard)]
    public class PAT95RChargerUsbBoardSerialController : Communication.Eeprom.Families.PAT.PAT9XR.ChargerUsbBoard.PAT9XRChargerUsbBoardSerialController<PAT9XRChargerUsbBoardSerialPortCommunication<PAT9XRChargerUsbBoardFrameBuilder>, PAT9XRChargerUsbBoardFrameBuilder>
    {
        public PAT95RChargerUsbBoardSerialController()
        {
            EmcController = new PAT9XRChargerUsbBoardEmcController(this);
        }

        /// <summary>
        /// Because it is get-only and declared with new, it can be assigned only in the
        /// constructor, and code holding a base-typed reference sees the base EmcController
        /// instead.
        /// </summary>
        public new Interfaces.Emc.IEmcOrders EmcController
        {
            get;
        }
    }
}
