using Telbetor.ComponentModel;

namespace Telbetor.Devices.Specialized.StandardResistor;

/// <summary>
/// Represents 4th standard resistor in Telbetor device.
/// </summary>
[ComponentDataStoragePlace("StandardResistorFourth")]
public class StandardResistorFourth : StandardResistor
{
	/// <summary>
	/// Initializes a new instance.
	/// </summary>
	/// <param name="deviceName">Name of this device.</param>
	public StandardResistorFourth(string deviceName) : base(deviceName) { }
}
