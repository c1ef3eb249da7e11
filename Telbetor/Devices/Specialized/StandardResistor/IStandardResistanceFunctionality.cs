/*
 * Connecting passes the resistance and current limit by ref; disconnecting takes no arguments.
 */
namespace Telbetor.Devices.Specialized.StandardResistor
{
	public interface IStandardResistanceFunctionality
	{
		void ConnectResistance(ref double resistance, ref double imax);
		void DisconnectResistance();
	}
}
