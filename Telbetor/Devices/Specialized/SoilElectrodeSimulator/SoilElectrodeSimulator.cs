using Telbetor.ComponentModel;

namespace Telbetor.Devices.Specialized.SoilElectrodeSimulator;

/// <summary>
/// Represents soil electrode simulator device.
/// </summary>
[ComponentDataStoragePlace(@"SoilElectrodeSimulator")]
public class SoilElectrodeSimulator : ParameterizedControlledFunctionalityDevice<ControlledDeviceSettings, ISoilElectrodeSimulatorFunctionality>, IDeviceTypeIdentification, IUncertaintyOfMeasurement
{
	/// <summary>
	/// Instance realizer.
	/// </summary>
	public override ISoilElectrodeSimulatorFunctionality? Realizer => Controller as ISoilElectrodeSimulatorFunctionality;

	/// <summary>
	/// Component name.
	/// </summary>
	public override string Name => Properties.Resources.C_SoilElectrodeSimulator;

	/// <summary>
	/// Elicid unceratinty for given value of this device.
	/// </summary>
	/// <param name="measurmentValue">Measurement value.</param>
	/// <param name="measurementFunction">Measurement function.</param>
	/// <returns>Uncertainty results for given value.</returns>
	public UncertaintyOfMeasurementResult? Uncertainty(double measurmentValue, MeasurementFunction measurementFunction) => UncertaintyOfMeasurement.UncertaintySoilElectrodeSimulator(measurmentValue, measurementFunction) ;

	/// <summary>
	/// Returns device type identifier.
	/// </summary>
	/// <returns>Device type id.</returns>
	public DeviceTypes DeviceTypeId() => DeviceTypes.SoilElectrodeSimulator;
}
