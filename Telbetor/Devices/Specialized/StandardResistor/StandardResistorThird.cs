using Telbetor.ComponentModel;

namespace Telbetor.Devices.Specialized.StandardResistor;

/// <summary>
/// Represents third standard resistor in Telbetor device.
/// </summary>
[ComponentDataStoragePlace("StandardResistorThird")]
public class StandardResistorThird : StandardResistor
{
	/// <summary>
	/// Initializes a new instance.
	/// </summary>
	/// <param name="deviceName">Name of this device.</param>
	public StandardResistorThird(string deviceName) : base(deviceName) { }
}
