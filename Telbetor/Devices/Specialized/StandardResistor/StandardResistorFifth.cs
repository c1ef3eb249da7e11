using Telbetor.ComponentModel;

namespace Telbetor.Devices.Specialized.StandardResistor;

/// <summary>
/// Represents fifth standard resistor in Telbetor device.
/// </summary>
[ComponentDataStoragePlace("StandardResistorFifth")]
public class StandardResistorFifth : StandardResistor
{
	/// <summary>
	/// Initializes a new instance.
	/// </summary>
	/// <param name="deviceName">Name of this device.</param>
	public StandardResistorFifth(string deviceName) : base(deviceName) { }
}
