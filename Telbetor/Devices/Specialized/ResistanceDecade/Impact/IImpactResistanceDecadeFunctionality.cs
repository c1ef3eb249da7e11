/*
 * One call sets a resistance passed by ref, so the callee may change it.
 */
namespace Telbetor.Devices.Specialized.ResistanceDecade.Impact
{
	public interface IImpactResistanceDecadeFunctionality
	{
		void SetResistance(ref double resistance);
	}
}
