/*
 * Device wrapper for an RCD simulator: it takes its name from resources, reports its device type,
 * and forwards functionality and uncertainty calls to whatever controller is attached.
 */
using Telbetor.Devices.Measurements;
using Telbetor.Devices.Measurments.Enums;
using Telbetor.Devices.Specialized.Properties;
using Telbetor.ComponentModel;

namespace Telbetor.Devices.Specialized.RCDSimulator
{
    [ComponentDataStoragePlace("RCDSimulator")]
    public class RCDSimulator : ParameterizedControlledFunctionalityDevice<ControlledDeviceSettings, IRCDSimulatorFunctionality>, IDeviceTypeIdentification, IUncertaintyOfMeasurement
    {
        public override IRCDSimulatorFunctionality Realizer
        {
            // The "as" cast yields null when the attached controller does not implement
            // IRCDSimulatorFunctionality.
            get { return Controller as IRCDSimulatorFunctionality; }
        }

        public override string Name
        {
            get { return Resources.C_RCDSimulator; }
        }

        public UncertaintyOfMeasurementResult Uncertainty(double measurmentValue, MeasurementFunction measurementFunction)
        {
            // Needs a controller that implements IUncertaintyOfMeasurement, and returns that
            // controller's result unchanged.
            return (Controller as IUncertaintyOfMeasurement).Uncertainty(measurmentValue, measurementFunction);
        }

        public DeviceTypes DeviceTypeId()
        {
            return DeviceTypes.RCDSimulator;
        }
    }
}
