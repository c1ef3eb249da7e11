/*
 * Serial controller for the cross-control board. Its constructor creates the board's EMC
 * controller and fills the parameter memory map from the Coefficients enum.
 */
using Telbetor.ComponentModel;
using Telbetor.Devices.Interfaces.Communication;
using Telbetor.Devices.Interfaces.Emc;
using Telbetor.Devices.Products.Communication.Eeprom.Families.EVSE.EVSE100.CrossControlBoard;
using Telbetor.Devices.Products.Communication.Eeprom.Families.EVSE.EVSE100.CrossControlBoard.Enums;
using Telbetor.SF;

namespace Telbetor.Devices.Products.Major.EVSE.EVSE100.CrossControlBoard
{
    [ComponentDataStoragePlace("EVSE100CCSerialController")]
    [ComponentDescription("CID_EVSE100CCSerialController")]
    [DeviceControllerOpenAccessTime(DeviceControllerOpenAccessTime.LessThan30Sec)]
    public class EVSE100CrossControlBoardSerialController : EVSE100CrossControlBoardSerialController
        <EVSE100CrossControlBoardSerialPortCommunication<EVSE100CrossControlBoardFrameBuilder>,
            EVSE100CrossControlBoardFrameBuilder>
    {
        /// <summary>
        /// EmcController receives this controller, so its EMC orders go out through this instance.
        /// </summary>
        public EVSE100CrossControlBoardSerialController()
        {
            //Initialize EmcController
            EmcController = new EVSE100CrossControlBoardEmcController(this);

            ControllerVisibleSettingsType = ControllerVisibleSettingsTypes.NotDefined;
            // Adds one entry per Coefficients member: the key is the member's name and the value
            // is its numeric value cast to ushort, used as its memory location.
            foreach (Coefficients x in Enum.GetValues(typeof(Coefficients)))
            {
                DeviceParameterMemoryLocation.Add(Enum.GetName(typeof(Coefficients), x), (ushort)x);
            }
        }

        /// <summary>
        /// Set only in the constructor.
        /// </summary>
        public IEmcOrders EmcController { get; private set; }
    }
}
