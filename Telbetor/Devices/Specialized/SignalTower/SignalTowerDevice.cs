/*
 * Signal tower device that exposes its controller as the signal tower functionality and reports
 * the SignalTower device type id.
 */
using Telbetor.Devices.Specialized.Properties;

using Telbetor.ComponentModel;
namespace Telbetor.Devices.Specialized.SignalTower;

/// <summary>
/// Signal Tower
/// </summary>
[ComponentDataStoragePlace("SignalTowerDevice")]
public class SignalTowerDevice
    : ParameterizedControlledFunctionalityDevice<ControlledDeviceSettings, ISignalTowerFunctionality>, 
    IDeviceTypeIdentification
{
    /// <summary>
    /// The as cast yields null when the controller does not implement ISignalTowerFunctionality, so
    /// callers of Realizer must handle null.
    /// </summary>
    public override ISignalTowerFunctionality Realizer => this.Controller as ISignalTowerFunctionality;
    public override string Name => Resources.C_SignalTower;

    public DeviceTypes DeviceTypeId()
    {
        return DeviceTypes.SignalTower;
    }
}
