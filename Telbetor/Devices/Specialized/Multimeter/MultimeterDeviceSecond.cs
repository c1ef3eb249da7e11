/*
 * A multimeter variant marked with its own ComponentDataStoragePlace value. It repeats the base
 * behaviour through members that override or hide those of MultimeterDevice.
 */
using System;
using Telbetor.ComponentModel;
using Telbetor.Devices.Specialized.Properties;
using Telbetor.Devices.Measurements;
using Telbetor.Devices.Measurments.Enums;

namespace Telbetor.Devices.Specialized.Multimeter
{
    [ComponentDataStoragePlace( "MultimeterDeviceSecond" )]
    public class MultimeterDeviceSecond : MultimeterDevice 
    {
        public override IMultimeterFunctionality Realizer
        {
            get { return Controller as IMultimeterFunctionality; }
        }

        public MultimeterDeviceSecond()
        {
            // MultimeterDevice() runs first and fills the base class's own private _deviceName;
            // this line fills the separate field declared here, which is the one the Name override
            // returns.
            _deviceName  = Resources.C_Multimeter;
        }

        public MultimeterDeviceSecond(string deviceName)
        {
            _deviceName = deviceName;
        }

        private readonly string _deviceName = String.Empty;
        
        public override string Name
        {
            get { return _deviceName;  }
         
        }
        
        /// <summary>
        /// The new modifier hides the base method only for calls through a MultimeterDeviceSecond
        /// reference. Calls through MultimeterDevice or IDeviceTypeIdentification reach the base
        /// method, which returns the same value.
        /// </summary>
        public new DeviceTypes DeviceTypeId()
        {
            return DeviceTypes.Multimeter;
        }

        public UncertaintyOfMeasurementResult Uncertainty( double measurmentValue, MeasurementFunction measurementFunction )
        {
            return (Controller as IUncertaintyOfMeasurement).Uncertainty( measurmentValue, measurementFunction );
        }

        
    }
}
