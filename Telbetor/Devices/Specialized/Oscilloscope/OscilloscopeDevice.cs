using Telbetor.ComponentModel;
using Telbetor.Devices.Specialized.Properties;

namespace Telbetor.Devices.Specialized.Oscilloscope
{
    /// <summary>
    /// Represents device of oscilloscope type in application.
    /// Used for establishing device functionality and device user interface properties.
    /// </summary>
    [ComponentDataStoragePlace("Oscilloscope")]
    public class OscilloscopeDevice : ParameterizedControlledFunctionalityDevice<ControlledDeviceSettings, IOscilloscopeFunctionality>, IDeviceTypeIdentification
    {
        /// <summary>
        /// Obtain device functionality, realized by this device
        /// </summary>
        public override IOscilloscopeFunctionality Realizer
        {
            get
            {
                // Null when the current controller does not implement IOscilloscopeFunctionality,
                // so callers must check before use.
                return Controller as IOscilloscopeFunctionality;
            }
        }

        /// <summary>
        /// Obtain device visible name
        /// </summary>
        public override string Name {
            get {
                // Comes from localized resources, so it changes with the UI culture and should not
                // be used as a key.
                return Resources.C_Oscilloscope;
            }
        }

        /// <summary>
        /// Obtain device type identity
        /// </summary>
        public DeviceTypes DeviceTypeId()
        {
            // Fixed identity used to tell this device type apart from others regardless of the
            // controller attached.
            return DeviceTypes.Oscilloscope;
        }
    }
}
