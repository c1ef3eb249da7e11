/*
 * Defines the high-voltage resistance decade device, which hands all resistance work to its
 * controller. Realizer exposes the controller as IHVResistanceDecadeFunctionality, and uncertainty
 * queries go straight to the controller as IUncertaintyOfMeasurement. The second variant differs
 * only in its storage place and in appending an instance name to the displayed name.
 */
using Telbetor.ComponentModel;
using Telbetor.Devices.Communication;
using Telbetor.Devices.Measurements;
using Telbetor.Devices.Measurments.Enums;
using Telbetor.Devices.Specialized.Properties;
using Telbetor.SF;

namespace Telbetor.Devices.Specialized.ResistanceDecade.HV
{
    [ComponentDataStoragePlaceAttribute("ResistanceDecade" + "\\" + "HV")]
    public class HVResistanceDecade : ParameterizedControlledFunctionalityDevice<ControlledDeviceSettings, IHVResistanceDecadeFunctionality>, IDeviceTypeIdentification, IUncertaintyOfMeasurement
    {
        public override IHVResistanceDecadeFunctionality Realizer
        {
            get { return Controller as IHVResistanceDecadeFunctionality; }
        }
        public override string Name
        {
            get { return Resources.C_HVResistanceDecade; }
        }
        public DeviceTypes DeviceTypeId() => DeviceTypes.HVResistanceDecade;
        /// <summary>
        /// The as-cast yields null when the controller lacks IUncertaintyOfMeasurement, so this
        /// call needs a controller that implements it.
        /// </summary>
        public UncertaintyOfMeasurementResult Uncertainty(double measurmentValue, MeasurementFunction measurementFunction) => (Controller as IUncertaintyOfMeasurement).Uncertainty(measurmentValue, measurementFunction);
    }

    [ComponentDataStoragePlaceAttribute("ResistanceDecade" + "\\" + "HVSecond")]
    public class HVResistanceDecadeSecond : HVResistanceDecade
    {
        private string _deviceName;
        public HVResistanceDecadeSecond(string name)
        {
            _deviceName = name;
        }
        public override string Name
        {
            // With a constructor name of "B", the result is the C_HVResistanceDecade text followed
            // by " - B".
            get { return base.Name + " - " + _deviceName; }
        }

    }
}
