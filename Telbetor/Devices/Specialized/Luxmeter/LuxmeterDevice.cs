/*
 * Describes the luxmeter device: Realizer is the controller cast to ILuxmeterFunctionality, the
 * name comes from resources and the device type is Luxmeter. Uncertainty is passed on to the
 * controller.
 */
using Telbetor.ComponentModel;
using Telbetor.Devices.Measurements;
using Telbetor.Devices.Measurments.Enums;
using Telbetor.Devices.Specialized.Properties;

namespace Telbetor.Devices.Specialized.Luxmeter;

[ComponentDataStoragePlace("Luxmeter")]
public class LuxmeterDevice : ParameterizedControlledFunctionalityDevice<ControlledDeviceSettings, ILuxmeterFunctionality>,
    IDeviceTypeIdentification
{
    public override ILuxmeterFunctionality Realizer => Controller as ILuxmeterFunctionality;
    public override string Name => Resources.C_Luxmeter;

    public DeviceTypes DeviceTypeId() => DeviceTypes.Luxmeter;

    /// <summary>
    /// Requires the current controller to implement IUncertaintyOfMeasurement; otherwise the cast
    /// gives null and this call throws NullReferenceException.
    /// </summary>
    public UncertaintyOfMeasurementResult Uncertainty(double measurmentValue, MeasurementFunction measurementFunction) => (Controller as IUncertaintyOfMeasurement).Uncertainty(measurmentValue, measurementFunction);
}
