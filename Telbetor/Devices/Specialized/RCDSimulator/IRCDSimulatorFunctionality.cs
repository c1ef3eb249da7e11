/*
 * Takes a ushort time from 0 to 65535, plus start and stop calls.
 */
namespace Telbetor.Devices.Specialized.RCDSimulator
{
	public interface IRCDSimulatorFunctionality
	{
		void SetTime(ushort timeRCD);
		void SetStartSimulator();
		void SetStopSimulator();
	}
}
