using Telbetor.ComponentModel;
using Telbetor.SF;

namespace Telbetor.Devices.Specialized.StandardResistor.Manual;
/// <summary>
/// Represents manual controller of standard resistance.
/// </summary>
[ComponentDataStoragePlace(@"Manual\197WR")]
[ComponentDescription("CID_197WRStandardResistanceController")]
[DeviceControllerOpenAccessTime(DeviceControllerOpenAccessTime.AtActivation)]
internal class StandardResistorController197WR : ManualStandardResistorController
{
}
