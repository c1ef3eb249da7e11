/*
 * Serial controller for the PAT-98 measurement board, built on the PAT-9XR measurement board
 * pattern. Its constructor attaches an EMC controller bound to this instance, which the PAT-98
 * multi-board controller later collects into its combined EMC controller. It also supplies the
 * meter device name list and sends test events straight to the serial communication.
 */
using System.Collections.Generic;
using System.Linq;
using Telbetor.ComponentModel;
using Telbetor.Devices.Interfaces.Emc;
using Telbetor.Devices.Products.Major.PAT.PAT9XR;
using Telbetor.Devices.Products.Communication.Eeprom.Families.PAT.PAT9XR;
using Telbetor.Devices.Products.Communication.Eeprom.Families.PAT.PAT9XR.MeasBoard;
using Telbetor.Devices.Products.Communication.Eeprom.Families.PAT.PAT86.Containers;
using Telbetor.Devices.Products.Communication.Eeprom.Families.PAT.PAT86.Enums;
using Telbetor.Devices.Products.Communication.Eeprom.Families.PAT.PAT98;
using Telbetor.SF;

namespace Telbetor.Devices.Products.Major.PAT.PAT98
{
    [ComponentDataStoragePlace("PAT98MBSerialController")]
    [ComponentDescription(@"CID_PAT98MBSerialController")]
    [DeviceControllerOpenAccessTime(DeviceControllerOpenAccessTime.Response)]
    public class PAT98MeasBoardSerialController : PAT9XRMeasBoardPatternSerialController
    {
        public PAT98MeasBoardSerialController()
        {
            EmcController = new PAT9XRMeasBoardEmcController(this);
        }


        /// <summary>
        /// ToList makes a fresh copy on each read, so callers can change the returned list without
        /// touching the shared constant.
        /// </summary>
        public override List<string> MeterDeviceNames => PAT9XConsts.Pat9xMbMeterDeviceNames.ToList();

        /// <summary>
        /// Events go directly to the serial communication, with no extra handling here.
        /// </summary>
        public override void SetEvent(Event eventPat, TestParameters testParameters)
        {
            SerialCommunication.SetEvent(eventPat, testParameters);
        }


        /// <summary>
        /// Set once in the constructor. The PAT-98 controller casts it to
        /// PAT9XRMeasBoardEmcController when it builds its combined EMC controller.
        /// </summary>
        public IEmcOrders EmcController { get; }
    }
}
