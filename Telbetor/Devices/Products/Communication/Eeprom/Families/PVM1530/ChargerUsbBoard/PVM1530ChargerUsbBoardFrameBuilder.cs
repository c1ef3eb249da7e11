/*
 * Gives the PVM1530 charger USB board its own frame builder type, reusing every MIC2511 frame
 * unchanged.
 */
using Telbetor.Devices.Products.Communication.Eeprom.Families.MIC2511.ChargerUsbBoard;
using Telbetor.Devices.Products.Communication.Eeprom.Families.PVM1530;

namespace Telbetor.Devices.Products.Communication.Eeprom.Families.PVM1530.ChargerUsbBoard
{
    public class PVM1530ChargerUsbBoardFrameBuilder : MIC2511ChargerUsbBoardFrameBuilder
    {
        public PVM1530ChargerUsbBoardFrameBuilder()
        {
        }
    }

}
