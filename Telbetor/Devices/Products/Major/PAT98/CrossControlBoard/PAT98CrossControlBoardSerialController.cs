/*
 * Sets up the PAT98 cross-control board serial controller on the shared PAT97X base. Its
 * constructor leaves the visible settings undefined and attaches an EMC order handler that is
 * bound to this controller. The meter device names come from the PAT9X constants.
 */
using Telbetor.ComponentModel;
using Telbetor.Devices.Interfaces.Emc;
using Telbetor.Devices.Products.Communication.Eeprom.Families.PAT.PAT97X.CrossControlBoard;
using Telbetor.SF;
using System.Collections.Generic;
using System.Linq;
using Telbetor.Devices.Products.Communication.Eeprom.Families.PAT.PAT98;

namespace Telbetor.Devices.Products.Major.PAT98.CrossControlBoard
{
    [ComponentDataStoragePlace("PAT98CCSerialController")]
    [ComponentDescription("CID_PAT98CCSerialController")]
    [DeviceControllerOpenAccessTime(DeviceControllerOpenAccessTime.Delayed)]
    public class PAT98CrossControlBoardSerialController : PAT97XCrossControlBoardSerialController<PAT97XCrossControlBoardSerialPortCommunication<PAT97XCrossControlBoardFrameBuilder>, 
        PAT97XCrossControlBoardFrameBuilder>
    {
        public PAT98CrossControlBoardSerialController()
        {
            ControllerVisibleSettingsType = ControllerVisibleSettingsTypes.NotDefined;
            EmcController = new PAT97XCrossControlBoardEmcController(this);
        }

        /// <summary>
        /// ToList builds a new list on each read, so a caller can change the returned list without
        /// touching the shared constant.
        /// </summary>
        public override List<string> MeterDeviceNames => PAT9XConsts.Pat9xCcMeterDeviceNames.ToList();
        public IEmcOrders EmcController { get; }
    }
}
