/*
 * Serial controller for the PAT95R measurement board; it supplies the PAT9XR meter name list and
 * creates its EMC controller on itself at construction.
 */
using Telbetor.ComponentModel;
using Telbetor.Devices.Products.Communication.Eeprom.Families.PAT.PAT9XR;
using Telbetor.Devices.Products.Communication.Eeprom.Families.PAT.PAT9XR.MeasBoard;
using Telbetor.SF;
using System.Collections.Generic;
using System.Linq;

namespace Telbetor.Devices.Products.Major.PAT.PAT9XR.PAT95R.MeasBoard
{
    [ComponentDataStoragePlace("PAT95RMBSerialController")]
    [ComponentDescription("CID_PAT95RMBSerialController")]
    [DeviceControllerOpenAccessTime(DeviceControllerOpenAccessTime.Standard)]
    public class PAT95RMeasBoardSerialController : PAT9XRMeasBoardPatternSerialController
    {
        public override List<string> MeterDeviceNames
        {
            get
            {
                // ToList copies the constant names on each read, so callers get a list they can
                // change freely.
                return PAT9XRConsts.Pat9xrMeterDeviceNames.ToList();
            }
        }

        public PAT95RMeasBoardSerialController()
        {
            EmcController = new PAT9XRMeasBoardEmcController(this);
        }

        /// <summary>
        /// Get-only auto-property that is set once in the constructor.
        /// </summary>
        public Interfaces.Emc.IEmcOrders EmcController
        {
            get;
        }
    }
}
