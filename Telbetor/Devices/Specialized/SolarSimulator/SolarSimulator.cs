using Telbetor.ComponentModel;

namespace Telbetor.Devices.Specialized.SolarSimulator;

/// <summary>
/// Represents solar simulator.
/// </summary>
[ComponentDataStoragePlace(@"SolarSimulator")]
public class SolarSimulator : ParameterizedControlledFunctionalityDevice<ControlledDeviceSettings, ISolarSimulatorFuncionality>, IDeviceTypeIdentification
{
	/// <summary>
	/// Realizer for this instance.
	/// </summary>
	public override ISolarSimulatorFuncionality? Realizer { get => Controller as ISolarSimulatorFuncionality; }

	/// <summary>
	/// Name of this device.
	/// </summary>
	public override string Name => Properties.Resources.C_SolarSimulator;

	/// <summary>
	/// Return id of the device.
	/// </summary>
	public DeviceTypes DeviceTypeId() => DeviceTypes.SolarSimulator;

	/// <summary>
	/// Elicid unceratinty for given value of this device.
	/// </summary>
	/// <param name="measurmentValue">Measurement value.</param>
	/// <param name="measurementFunction">Measurement function.</param>
	/// <returns>Uncertainty results for given value.</returns>
	public UncertaintyOfMeasurementResult? Uncertainty(double measurmentValue, MeasurementFunction measurementFunction) =>
		(Controller as IUncertaintyOfMeasurement).Uncertainty(measurmentValue, measurementFunction);
}
