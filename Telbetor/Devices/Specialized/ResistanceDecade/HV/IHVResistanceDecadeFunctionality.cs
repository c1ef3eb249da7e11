/*
 * The resistance is passed by ref, and the maximum is returned through out.
 */
namespace Telbetor.Devices.Specialized.ResistanceDecade.HV
{
	public interface IHVResistanceDecadeFunctionality
	{
		void SetResistance(ref double resistance);

		void SetMaximalResistance(out double maximalResistance);
	}
}
