/*
 * Generic reference-inductance device: its display name comes from resources or from the caller,
 * and its functionality is whatever attached controller implements
 * IReferenceInductanceFunctionality.
 */
using Telbetor.Devices.Specialized.Properties;
using Telbetor.ComponentModel;

namespace Telbetor.Devices.Specialized.ReferenceInductance
{
    [ComponentDataStoragePlace("ReferenceInductance")]
    public class ReferenceInductance : ParameterizedControlledFunctionalityDevice<ControlledDeviceSettings, IReferenceInductanceFunctionality>, IDeviceTypeIdentification
    {
        /// <summary>
        /// Either constructor replaces this initializer, so Name returns the resource text or the
        /// name that was passed in.
        /// </summary>
        private readonly string _deviceName = string.Empty;
        public ReferenceInductance()
        {
            _deviceName = Resources.C_ReferenceInductance;
        }

        public ReferenceInductance(string deviceName)
        {
            _deviceName = deviceName;
        }

        public override string Name
        {
            get { return _deviceName; }
        }

        public override IReferenceInductanceFunctionality Realizer
        {
            // Null if the controller does not implement the interface.
            get { return Controller as IReferenceInductanceFunctionality; }
        }

        public DeviceTypes DeviceTypeId()
        {
            return DeviceTypes.ReferenceInductance;
        }
    }
}
