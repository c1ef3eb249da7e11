/*
 * Describes the linear power supply device: Realizer is the controller cast to
 * ILinearPowerSupplyFunctionality, or null when the controller lacks it. The name comes from
 * resources and the device type is LinearPowerSupply.
 */
using Telbetor.ComponentModel;
using Telbetor.Devices.Specialized.Properties;

namespace Telbetor.Devices.Specialized.LinearPowerSupply;




 [ComponentDataStoragePlace ("LinearPowerSupply")]
public class LinearPowerSupplyDevice : ParameterizedControlledFunctionalityDevice<ControlledDeviceSettings, ILinearPowerSupplyFunctionality>, IDeviceTypeIdentification
{
     public override ILinearPowerSupplyFunctionality Realizer => Controller as ILinearPowerSupplyFunctionality;
     public override string Name => Resources.C_LinearPowerSupply;

     public DeviceTypes DeviceTypeId() => DeviceTypes.LinearPowerSupply;
     
}
