using Telbetor.ComponentModel;

namespace Telbetor.Devices.Specialized.StandardResistor;

/// <summary>
/// Represents standard resistor.
/// </summary>
[ComponentDataStoragePlace("StandardResistor")]
public class StandardResistor : ParameterizedControlledFunctionalityDevice<ControlledDeviceSettings, IStandardResistanceFunctionality>, IDeviceTypeIdentification
{
	/// <summary>
	/// Realizer of this instance.
	/// </summary>
	public override IStandardResistanceFunctionality? Realizer { get => (Controller as IStandardResistanceFunctionality); }

	/// <summary>
	/// Name of the device.
	/// </summary>
	public override string Name { get => _deviceName; }

	/// <summary>
	/// Name of this device.
	/// </summary>
	private string _deviceName = String.Empty;

	/// <summary>
	/// Initializes a new instance.
	/// </summary>
	/// <param name="deviceName">Name of the device.</param>
	public StandardResistor(string deviceName) => _deviceName = deviceName;

	/// <summary>
	/// Return id of this device.
	/// </summary>
	public DeviceTypes DeviceTypeId() => DeviceTypes.StandardResistor;

	/// <summary>
	/// Elicid unceratinty for given value of this device.
	/// </summary>
	/// <param name="measurmentValue">Measurement value.</param>
	/// <param name="measurementFunction">Measurement function.</param>
	/// <returns>Uncertainty results for given value.</returns>
	public UncertaintyOfMeasurementResult? Uncertainty(double measurmentValue, MeasurementFunction measurementFunction) =>
		(Controller as IUncertaintyOfMeasurement).Uncertainty(measurmentValue, measurementFunction);
}
