using Telbetor.ComponentModel;

namespace Telbetor.Devices.Specialized.StandardResistor;

/// <summary>
/// Represents sixth standard resistor in Telbetor device.
/// </summary>
[ComponentDataStoragePlace("StandardResistorSixth")]
public class StandardResistorSixth : StandardResistor
{
	/// <summary>
	/// Initializes a new instance.
	/// </summary>
	/// <param name="deviceName">Name of this device.</param>
	public StandardResistorSixth(string deviceName) : base(deviceName) { }
}
