/*
 * Models a multimeter as a controlled device. The controller held by the base class supplies both
 * the multimeter functions and the uncertainty calculation. The name comes from a constructor
 * argument, or from a resource string when none is given.
 */
using System;
using Telbetor.ComponentModel;
using Telbetor.Devices.Specialized.Properties;
using Telbetor.Devices.Measurements;
using Telbetor.Devices.Measurments.Enums;
namespace Telbetor.Devices.Specialized.Multimeter
{
    [ComponentDataStoragePlace( "Multimeter" )]
    public class MultimeterDevice : ParameterizedControlledFunctionalityDevice <ControlledDeviceSettings, IMultimeterFunctionality>,
        IDeviceTypeIdentification
    {
        public override IMultimeterFunctionality Realizer
        {
            // The as-cast gives null when the controller does not implement
            // IMultimeterFunctionality, so callers get null instead of an exception.
            get { return Controller as IMultimeterFunctionality; }
        }

        public MultimeterDevice()
        {
            _deviceName = Telbetor.Devices.Specialized.Properties.Resources.C_Multimeter;
        }
        public MultimeterDevice(string deviceName)
        {
            _deviceName = deviceName;
        }

        private readonly string _deviceName = String.Empty;

        public override string Name 
        {
            get { return _deviceName; }
        }

        public DeviceTypes DeviceTypeId ()
        {
            return DeviceTypes.Multimeter;
        }

        public UncertaintyOfMeasurementResult Uncertainty ( double measurmentValue, MeasurementFunction measurementFunction )
        {
            // The controller must implement IUncertaintyOfMeasurement; otherwise the as-cast gives
            // null and the call throws NullReferenceException.
            return (Controller as IUncertaintyOfMeasurement).Uncertainty( measurmentValue, measurementFunction);
        }

    }
}
