/*
 * Ohmmeter device whose Realizer is the controller cast to IOhmmeterFunctionality. Realizer is
 * null when the controller lacks that interface. The display name comes from resources.
 */
using Telbetor.ComponentModel;
using Telbetor.Devices.Specialized.Properties;

namespace Telbetor.Devices.Specialized.Ohmmeter
{
    [ComponentDataStoragePlace("Ohmmeter")]
    public class OhmmeterDevice : ParameterizedControlledFunctionalityDevice<ControlledDeviceSettings, IOhmmeterFunctionality>, IDeviceTypeIdentification
    {

        public override IOhmmeterFunctionality Realizer => Controller as IOhmmeterFunctionality;

        public override string Name => Resources.C_Ohmmeter;

        public DeviceTypes DeviceTypeId() => DeviceTypes.Ohmmeter;
    }
}
