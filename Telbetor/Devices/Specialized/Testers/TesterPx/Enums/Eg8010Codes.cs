/*
 * ReadValues is 0x41, and the other four codes run from 0x81 to 0x84.
 */
namespace Telbetor.Devices.Specialized.Testers.TesterPx.Enums
{
	public enum Eg8010Codes
	{
		ReadValues = 0x41,
		SPWMSteering = 0x81,
		WriteControlCommands = 0x82,
		WriteAcOutputVoltage = 0x83,
		WriteAcAoutputFrequency = 0x84
	}
}
