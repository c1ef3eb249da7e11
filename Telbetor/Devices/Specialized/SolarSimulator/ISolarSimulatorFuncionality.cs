/*
 * Paired on and off calls for the simulator, fan and lamp; ApplySettings returns a bool result.
 */
namespace Telbetor.Devices.Specialized.SolarSimulator
{
	public interface ISolarSimulatorFuncionality
	{
		bool ApplySettings();

		void SwitchOnSolarSimulator();
		void SwitchOffSolarSimulator();

		void SwitchOnFan();
		void SwitchOffFan();

		void SwitchOnLamp();
		void SwitchOffLamp();

		void SetPowerLamp();
	}
}
