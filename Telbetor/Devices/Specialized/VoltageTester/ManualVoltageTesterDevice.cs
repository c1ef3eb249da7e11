using Telbetor.ComponentModel;
using Telbetor.Devices.Specialized.Properties;

namespace Telbetor.Devices.Specialized.VoltageTester;

/// <summary>
/// Manual voltage tester class.
/// </summary>
[ComponentDataStoragePlace("ManualVoltageTester")]
public class ManualVoltageTesterDevice : ParameterizedControlledFunctionalityDevice<ControlledDeviceSettings,
    IManualVoltageTesterFunctionality>
{
    /// <summary>
    /// Gets the voltage tester driver.
    /// </summary>
    /// <value>The driver.</value>
    public override IManualVoltageTesterFunctionality Realizer => Controller as IManualVoltageTesterFunctionality;

    /// <summary>
    /// Gets a textual name for current device instance.
    /// </summary>
    /// <value></value>
    /// <returns></returns>
    public override string Name => Resources.C_ManualVoltageTester;
}
