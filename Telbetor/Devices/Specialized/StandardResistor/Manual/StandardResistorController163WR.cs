using Telbetor.ComponentModel;
using Telbetor.SF;

namespace Telbetor.Devices.Specialized.StandardResistor.Manual;
/// <summary>
/// Represents manual controller of standard resistance.
/// </summary>
[ComponentDataStoragePlace(@"Manual\163WR")]
[ComponentDescription("CID_163WRStandardResistanceController")]
[DeviceControllerOpenAccessTime(DeviceControllerOpenAccessTime.AtActivation)]
internal class StandardResistorController163WR : ManualStandardResistorController
{
}
