/*
 * Inherits the linear power supply behaviour but shows the name given to its constructor instead
 * of the resource name.
 */
using Telbetor.ComponentModel;

namespace Telbetor.Devices.Specialized.LinearPowerSupply;

[ComponentDataStoragePlace ("LinearPowerSupplyDeviceSecond")]
public class LinearPowerSupplyDeviceSecond:LinearPowerSupplyDevice
{
    private string m_DeviceName;
    public LinearPowerSupplyDeviceSecond(string name)
    {
        this.m_DeviceName = name;
    }

    public override string Name => m_DeviceName;
}
