/*
 * Adds the measuring-board upgrade commands to the MICRSX serial communication. Each command
 * builds its frame with the frame builder, sends it with a 2500 read timeout and then checks the
 * device's confirmation. The erase command checks it against EnterBootModeAck.
 */
using Telbetor.Devices.CrossDevice.Enums;

namespace Telbetor.Devices.Products.Communication.Eeprom.Families.MICRSX.MeasBoard
{
	public class MICRSXMeasBoardSerialPortCommunication<TFrameBuilder> :
		MICRSXSerialPortCommunication<TFrameBuilder>
		where TFrameBuilder : MICRSXFrameBuilder, new()
	{
		private uint UpgradeReadTotalTimeout = 2500;

		internal void UpgradeEraseMemoryEnterCalibrationMode()
		{
			CommunicateWithCrcConfirmation(FrameBuilder.CreateUpgradeEraseMemoryEnterCalibrationModeFrame(), UpgradeReadTotalTimeout, 3);

			CheckConfirmation(EnterBootModeAck);
		}

		public void UpgradeSendCrcAndComplete(ushort crc)
		{
			CommunicateWithCrcConfirmation(FrameBuilder.CreateUpgradeSendCrcAndCompleteFrame(crc), UpgradeReadTotalTimeout, 3);

			CheckConfirmation();
		}

		public void UpgradeSendPage(ushort pageNumber, byte[] page)
		{
			CommunicateWithCrcConfirmation(FrameBuilder.CreateUpgradeSendPageFrame(pageNumber, page), UpgradeReadTotalTimeout, 3);
			CheckConfirmation();
		}

		internal string ObtainDeviceType()
		{
			// The type is the four characters from index 11; a shorter name makes Substring throw
			// ArgumentOutOfRangeException.
			return ObtainDeviceName().Substring(11, 4);
		}

		internal void EnterLegacyCommunicationMode()
		{
			// Sent without waiting for a reply.
			CommunicateWithoutReceive(FrameBuilder.CreateEnterLegacyCommunicationModeFrame());
		}
	}
}
