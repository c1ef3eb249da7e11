/*
 * Supplies the PAT-98 charger/USB board controller by fixing the generic base to this board's
 * serial-port communication and frame builder. It adds the board's device-name list and a single
 * EMC controller that is created in the constructor and kept for the controller's lifetime.
 * MeterDeviceNames builds a new list with ToList on every read, so callers that change the
 * returned list leave the shared constant untouched.
 */
using System.Collections.Generic;
using System.Linq;
using Telbetor.ComponentModel;
using Telbetor.Devices.Interfaces.Emc;
using Telbetor.Devices.Products.Communication.Eeprom.Families.PAT.PAT98;
using Telbetor.Devices.Products.Communication.Eeprom.Families.PAT.PAT98.ChargerUsbBoard;
using Telbetor.SF;

namespace Telbetor.Devices.Products.Major.PAT.PAT98.ChargerUsbBoard
{
    /// <summary>
    /// Предоставляет функциональность контроллера, организующего взаимодействие с платой АП
    /// </summary>
    [ComponentDataStoragePlace("PAT98CUSerialController")]
    [ComponentDescription("CID_PAT98CUSerialController")]
    [DeviceControllerOpenAccessTime(DeviceControllerOpenAccessTime.Os)]
    public class PAT98ChargerUsbBoardSerialController : PAT98ChargerUsbBoardSerialController<PAT98ChargerUsbBoardSerialPortCommunication<PAT98ChargerUsbBoardFrameBuilder>, PAT98ChargerUsbBoardFrameBuilder>
    {
        #region Переопределения

        /// <inheritdoc />
        public override List<string> MeterDeviceNames => PAT9XConsts.Pat9xCuMeterDeviceNames.ToList();

        /// <summary>
        /// Контроллер для работы с ЭМС
        /// </summary>
        public IEmcOrders EmcController { get; }

        #endregion

        #region Конструкторы

        /// <inheritdoc />
        public PAT98ChargerUsbBoardSerialController()
        {
            // EmcController has no setter, so this is its only assignment; the EMC controller is
            // given this instance so its orders go through the same controller.
            EmcController = new PAT98ChargerUsbBoardEmcController(this);
        }

        #endregion
    }
}
