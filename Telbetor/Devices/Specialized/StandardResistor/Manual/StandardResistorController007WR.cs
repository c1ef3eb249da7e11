using Telbetor.ComponentModel;
using Telbetor.SF;

namespace Telbetor.Devices.Specialized.StandardResistor.Manual;
/// <summary>
/// Represents manual controller of standard resistance.
/// </summary>
[ComponentDataStoragePlace(@"Manual\007WR")]
[ComponentDescription("CID_007WRStandardResistanceController")]
[DeviceControllerOpenAccessTime(DeviceControllerOpenAccessTime.AtActivation)]
internal class StandardResistorController007WR : ManualStandardResistorController
{
}
