/*
 * Binds the generic cross-control-board controller to one concrete communication and frame builder
 * type, and registers it with a storage place, description key and delayed open-access time.
 */
using Telbetor.ComponentModel;
using Telbetor.Devices.Products.Communication.Eeprom.Families.PAT.PAT97X.CrossControlBoard;
using Telbetor.SF;

namespace Telbetor.Devices.Products.Major.PAT97X.CrossControlBoard
{
    /// <summary>
    /// The description key must match a resource name exactly, here CID_PAT97CCSerialController.
    /// </summary>
    [ComponentDataStoragePlace("PAT97CCSerialController")]
    [ComponentDescription("CID_PAT97CCSerialController")]
    [DeviceControllerOpenAccessTime(DeviceControllerOpenAccessTime.Delayed)]
    public class PAT97XCrossControlBoardSerialController : PAT97XCrossControlBoardSerialController<PAT97XCrossControlBoardSerialPortCommunication<PAT97XCrossControlBoardFrameBuilder>, PAT97XCrossControlBoardFrameBuilder>
    {
        /// <summary>
        /// Same controller as the generic base; it only selects the newer settings view.
        /// </summary>
        public PAT97XCrossControlBoardSerialController()
        {
            // The base constructor runs first, so this assignment replaces any value it set.
            ControllerVisibleSettingsType = ControllerVisibleSettingsTypes.NotDefined;
        }
    }
}
