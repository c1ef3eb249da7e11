/*
 * Wraps a high-voltage supply as a device whose functionality comes from the attached controller.
 * It also reports a fixed device type so callers can classify it.
 */
using Telbetor.ComponentModel;
using Telbetor.Devices.Specialized.Properties;

namespace Telbetor.Devices.Specialized.HighVoltageSupply
{
    [ComponentDataStoragePlace("HighVoltageSupply")]
    public class HighVoltageSupplyDevice : ParameterizedControlledFunctionalityDevice<ControlledDeviceSettings,
        IHighVoltagerSupplyFunctionality>,
        IDeviceTypeIdentification
    {
        /// <summary>
        /// Yields null when the controller does not implement the supply functionality; no
        /// exception is thrown here.
        /// </summary>
        public override IHighVoltagerSupplyFunctionality Realizer => (Controller as IHighVoltagerSupplyFunctionality);

        /// <summary>
        /// The display name comes from a resource string and does not depend on the attached
        /// controller.
        /// </summary>
        public override string Name => Resources.C_LinearPowerSupply;

        /// <summary>
        /// Метод возвращает ИД устройства, соответствующий значениям перечисления.
        /// </summary>
        /// <returns></returns>
        public DeviceTypes DeviceTypeId()
        {
            return DeviceTypes.HighVoltageSupply;
        }
    }
}
