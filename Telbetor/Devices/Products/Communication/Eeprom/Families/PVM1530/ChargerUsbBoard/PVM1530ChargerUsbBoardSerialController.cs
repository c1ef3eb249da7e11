/*
 * Abstract serial controller for the PVM1530 charger USB board. It inherits all MIC2511 board
 * behaviour and adds only the PVM1530 meter name list and a VirtualModule flag. Its type
 * constraints tie it to the PVM1530 communication and frame builder types, so the EMC controller
 * can name one concrete pairing.
 */
using System.Collections.Generic;
using System.Linq;
using Telbetor.Devices.Interfaces;
using Telbetor.Devices.Products.Communication.Eeprom.Families.MIC2511.ChargerUsbBoard;
using Telbetor.Devices.Products.Communication.Eeprom.Families.PVM1530;

namespace Telbetor.Devices.Products.Communication.Eeprom.Families.PVM1530.ChargerUsbBoard
{
    /// <summary>
    /// Этот класс создаёт экземпляр нужной транзакции и возвращает данные распарсенные из полученного
    /// из транзакции массива байт  
    /// </summary>
    /// <typeparam name="TSerialPortCommunication"></typeparam>
    /// <typeparam name="TFrameBuilder"></typeparam>
    public abstract class PVM1530ChargerUsbBoardSerialController<TSerialPortCommunication, TFrameBuilder>
        : MIC2511ChargerUsbBoardSerialController<TSerialPortCommunication, TFrameBuilder>, IDebugService, IControllerTestability
        where TSerialPortCommunication : PVM1530ChargerUsbBoardSerialPortCommunication<TFrameBuilder>, new() where TFrameBuilder : PVM1530ChargerUsbBoardFrameBuilder, new()
    {
        protected PVM1530ChargerUsbBoardSerialController()
        {
        }
        #region Реализация интерфейса IEepromDevice
        public override List<string> MeterDeviceNames
        {
            // ToList builds a new list on every read, so changes a caller makes do not reach
            // PVM1530Consts.
            get { return PVM1530Consts.PvmMeterDeviceNames.ToList(); }
        }
        /// <summary>
        /// A plain settable flag that nothing in this class reads.
        /// </summary>
        public bool VirtualModule { get; set; }
        #endregion 
    }

}
