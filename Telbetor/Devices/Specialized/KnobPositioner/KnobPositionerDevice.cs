/*
 * Declares the knob positioner device, which reports DeviceTypes.KnobPositioner and exposes its
 * controller as IKnobPositionerFunctionality.
 */
using Telbetor.Devices.Specialized.Properties;
using Telbetor.ComponentModel;

namespace Telbetor.Devices.Specialized.KnobPositioner
{
    [ComponentDataStoragePlace("KnobPositionerDevice")]
    public class KnobPositionerDevice : ParameterizedControlledFunctionalityDevice<ControlledDeviceSettings, IKnobPositionerFunctionality>, IDeviceTypeIdentification
    {
        /// <summary>
        /// The as cast yields null when the current controller does not implement
        /// IKnobPositionerFunctionality.
        /// </summary>
        public override IKnobPositionerFunctionality Realizer => Controller as IKnobPositionerFunctionality;
        public override string Name => Resources.C_KnobPositioner;
        #region Implementation of IDeviceTypeIdentification

        public DeviceTypes DeviceTypeId()
        {
            return DeviceTypes.KnobPositioner;
        }
        #endregion
    }
}
