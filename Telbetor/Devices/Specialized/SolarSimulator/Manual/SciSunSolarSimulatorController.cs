using Telbetor.ComponentModel;
using Telbetor.SF;

namespace Telbetor.Devices.Specialized.SolarSimulator.Manual;

/// <summary>
/// Represents controller of solar simulator manufactured by SciSun.
/// </summary>
[ComponentDataStoragePlace(@"Manual\SciSunSolarSimulatorController")]
[ComponentDescription("CID_SciSunSolarSimulatorController")]
[DeviceControllerOpenAccessTime(DeviceControllerOpenAccessTime.AtActivation)]
public class SciSunSolarSimulatorController : ManualSolarSimulatorController
{

}
