/*
 * Reuses the MIC2511 charger USB board frames, changing only the node addresses to own node 1 and
 * receiver 4.
 */
namespace Telbetor.Devices.Products.Communication.Eeprom.Families.PAT.PAT98.ChargerUsbBoard;

public class PAT98ChargerUsbBoardFrameBuilder : Eeprom.Families.MIC2511.ChargerUsbBoard.MIC2511ChargerUsbBoardFrameBuilder
{
    protected override byte IBProtocolNodeOwnAddress => 1;
    protected override byte IBProtocolReceiverAddress => 4;
}
