/*
 * Resistance and reactance go by ref; the second call adds a bool for coils.
 */
namespace Telbetor.Devices.Specialized.ResistanceDecade.Loop
{
	public interface ILoopResistanceDecadeFunctionality
	{
		void SetResistance(ref double resistance, ref double reactance);
		void SetResistanceWithCoil(ref double resistance, ref double reactance, bool coils);
	}
}
