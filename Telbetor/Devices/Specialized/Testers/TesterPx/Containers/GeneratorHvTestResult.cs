namespace Telbetor.Devices.Specialized.Testers.TesterPx.Containers;

/// <summary>
/// Contains influence quantities.
/// </summary>
public class GeneratorHvTestResult(bool oc, double up, double il)
{
	/// <summary>
	/// Oc flag.
	/// </summary>
	public bool Oc { get; } = oc;

	/// <summary>
	/// Up value.
	/// </summary>
	public double Up { get; } = up;

	/// <summary>
	/// Il value.
	/// </summary>
	public double Il { get; } = il;
}
