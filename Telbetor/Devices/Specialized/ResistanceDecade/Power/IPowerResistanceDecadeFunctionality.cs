/*
 * Sets a resistance and a current limit by ref, with an overload that also takes a string
 * describing the resistor.
 */
namespace Telbetor.Devices.Specialized.ResistanceDecade.Power
{
	public interface IPowerResistanceDecadeFunctionality
	{
		void SetResistance(ref double resistance, ref double imax);
		void SetResistance(ref double resistance, ref double imax, string resistorDescription);
	}
}
