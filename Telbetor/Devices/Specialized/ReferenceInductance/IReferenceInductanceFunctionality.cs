/*
 * One call sets a value and, through its bool, connects or disconnects the coil.
 */
namespace Telbetor.Devices.Specialized.ReferenceInductance
{
	public interface IReferenceInductanceFunctionality
	{
		void SetValueConnectCoil(double value, bool connect);
	}
}
