/*
 * Serial-port layer for the charger USB board. It keeps the EVSE100 charger USB board
 * communication as is, except for the pause before each port write, which is the charger entry of
 * the PAT9XR timing table.
 */
using Telbetor.Devices.ElvaLix.Containers;
using Telbetor.Devices.Products.Communication.Eeprom.Families.ElvaLix.Containers;
using Telbetor.Devices.Products.Communication.Eeprom.Families.PAT.PAT9XR;

namespace Telbetor.Devices.Products.Communication.Eeprom.Families.PAT.PAT98.ChargerUsbBoard;

public class PAT98ChargerUsbBoardSerialPortCommunication<TFrameBuilder> : EVSE.EVSE100.ChargerUsbBoard.EVSE100ChargerUsbBoardSerialPortCommunication<TFrameBuilder>
    where TFrameBuilder : MIC2511.ChargerUsbBoard.MIC2511ChargerUsbBoardFrameBuilder, new()
{
    protected override int DelayMsBeforeSerialPortWrite => PAT9XRCommunicationTimeouts.PAT9XRCUInterFrameSeparation;
}
