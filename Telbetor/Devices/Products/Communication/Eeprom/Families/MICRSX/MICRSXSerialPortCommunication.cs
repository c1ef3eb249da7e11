/*
 * Adds nothing to the MIC2501 serial communication; it only narrows the frame builder to
 * MICRSXFrameBuilder.
 */
namespace Telbetor.Devices.Products.Communication.Eeprom.Families.MICRSX
{
	public class MICRSXSerialPortCommunication<TFrameBuilder> :
		MIC2501.MIC2501SerialPortCommunication<TFrameBuilder>
		where TFrameBuilder : MICRSXFrameBuilder, new()
	{
	}
}
