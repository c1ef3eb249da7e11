/*
 * Sends the AUTOISO2511 bootloader and upgrade frames over the serial port. Each operation builds
 * its frame with FrameBuilder, sends it with the longer upgrade read timeout and the simple reply
 * length, and then calls CheckConfirmation on the reply. The controller above calls these methods
 * in place of its own.
 */
using Telbetor.Devices.ElvaLix.Containers;

namespace Telbetor.Devices.Products.Communication.Eeprom.Families.MIC2511.AUTOISO2511;

public class Autoiso2511SerialPortCommunication<TFrameBuilder> : ElvaLixSerialPortCommunication<TFrameBuilder> where TFrameBuilder : Autoiso2511FrameBuilder, new()
{
	protected override uint ReadTotalTimeoutConstant => MIC2511CommunicationTimeouts.AUTOISO2511CommunicationTimeout;

	protected override uint UpgradeReadTotalTimeout => MIC2511CommunicationTimeouts.AUTOISO2511UpgradeTimeout;

	public bool CheckBootloaderMode()
	{
		// Returns true whenever both calls return normally and never returns false. A device that
		// is not in bootloader mode can show up to the caller only as whatever these calls raise.
		CommunicateWithCrcConfirmation(FrameBuilder.CreateCheckBootloaderModeFrame(), UpgradeReadTotalTimeout, base.FrameSimpleReceiveLength);
		CheckConfirmation();
		return true;
	}

	public void UpgradeSendPage(ushort pageNumber, byte[] page)
	{
		// The upgrade timeout is used instead of the normal read timeout because the device
		// answers only after handling the page.
		CommunicateWithCrcConfirmation(FrameBuilder.CreateUpgradeSendPageFrame(pageNumber, page), UpgradeReadTotalTimeout, base.FrameSimpleReceiveLength);
		CheckConfirmation();
	}

	public void UpgradeSendCrcAndComplete(ushort crc)
	{
		CommunicateWithCrcConfirmation(FrameBuilder.CreateUpgradeSendCrcAndCompleteFrame(crc), UpgradeReadTotalTimeout, base.FrameSimpleReceiveLength);
		CheckConfirmation();
	}
}
