/*
 * Names a PVM1530 charger USB board communication type that reuses the EVSE100 board communication
 * unchanged, constrained to the PVM1530 frame builder.
 */
using Telbetor.Devices.Products.Communication.Eeprom.Families.EVSE.EVSE100.ChargerUsbBoard;
using Telbetor.Devices.Products.Communication.Eeprom.Families.PVM1530;

namespace Telbetor.Devices.Products.Communication.Eeprom.Families.PVM1530.ChargerUsbBoard
{
    public class PVM1530ChargerUsbBoardSerialPortCommunication<TFrameBuilder> : EVSE100ChargerUsbBoardSerialPortCommunication<TFrameBuilder>
        where TFrameBuilder : PVM1530ChargerUsbBoardFrameBuilder, new()
    {
        public PVM1530ChargerUsbBoardSerialPortCommunication()
        {
        }
    }
}
