using Telbetor.ComponentModel;

namespace Telbetor.Devices.Specialized.StandardResistor;

/// <summary>
/// Represents second standard resistor in Telbetor device.
/// </summary>
[ComponentDataStoragePlace("StandardResistorSecond")]
public class StandardResistorSecond : StandardResistor
{
	/// <summary>
	/// Initializes a new instance.
	/// </summary>
	/// <param name="deviceName">Name of this device.</param>
	public StandardResistorSecond(string deviceName) : base(deviceName) { }
}
