/*
 * Declares a single call that returns one light intensity reading as a double.
 */
namespace Telbetor.Devices.Specialized.Luxmeter
{
	public interface ILuxmeterFunctionality
	{
		double GetLightIntensityValue();
	}
}
