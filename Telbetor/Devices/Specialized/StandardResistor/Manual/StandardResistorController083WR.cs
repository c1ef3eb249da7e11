using Telbetor.ComponentModel;
using Telbetor.SF;

namespace Telbetor.Devices.Specialized.StandardResistor.Manual;
/// <summary>
/// Represents manual controller of standard resistance.
/// </summary>
[ComponentDataStoragePlace(@"Manual\083WR")]
[ComponentDescription("CID_083WRStandardResistanceController")]
[DeviceControllerOpenAccessTime(DeviceControllerOpenAccessTime.AtActivation)]
internal class StandardResistorController083WR : ManualStandardResistorController
{
}
