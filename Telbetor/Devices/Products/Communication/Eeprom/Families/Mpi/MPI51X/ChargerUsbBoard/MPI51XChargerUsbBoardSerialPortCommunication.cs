/*
 * Serial port communication for the MPI51X charger USB board. It inherits all behaviour from the
 * MIC2511 charger USB board communication and changes only the normal and upgrade read timeouts,
 * setting both to the MIC2511 charger USB board values.
 */
using Telbetor.Devices.Products.Communication.Eeprom.Families.MIC2511;
using Telbetor.Devices.Products.Communication.Eeprom.Families.MIC2511.ChargerUsbBoard;

namespace Telbetor.Devices.Products.Communication.Eeprom.Families.Mpi.MPI51X.ChargerUsbBoard;

public class MPI51XChargerUsbBoardSerialPortCommunication<TFrameBuilder> : MIC2511ChargerUsbBoardSerialPortCommunication<TFrameBuilder> where TFrameBuilder : MPI51XChargerUsbBoardFrameBuilder, new()
{
	protected override uint ReadTotalTimeoutConstant => MIC2511CommunicationTimeouts.MIC2511ChargerUsbBoardCommunicationTimeout;

	protected override uint UpgradeReadTotalTimeout => MIC2511CommunicationTimeouts.MIC2511ChargerUsbBoardUpgradeTimeout;
}
