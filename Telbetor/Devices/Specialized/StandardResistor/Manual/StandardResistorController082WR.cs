using Telbetor.ComponentModel;
using Telbetor.SF;

namespace Telbetor.Devices.Specialized.StandardResistor.Manual;
/// <summary>
/// Represents manual controller of standard resistance.
/// </summary>
[ComponentDataStoragePlace(@"Manual\082WR")]
[ComponentDescription("CID_082WRStandardResistanceController")]
[DeviceControllerOpenAccessTime(DeviceControllerOpenAccessTime.AtActivation)]
internal class StandardResistorController082WR : ManualStandardResistorController
{
}
