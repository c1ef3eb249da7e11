using Telbetor.ComponentModel;
using Telbetor.SF;

namespace Telbetor.Devices.Specialized.SolarSimulator.Manual;

/// <summary>
/// Represents manual controller for solar simulator.
/// </summary>
[ComponentDataStoragePlace(@"SolarSimulator\Manual")]
[ComponentDescription("CID_ManualSolarSimulator")]
[DeviceControllerOpenAccessTime(DeviceControllerOpenAccessTime.AtActivation)]
public class ManualSolarSimulatorController : ManualDeviceController<ManualSimpleControllerSettings>, ISolarSimulatorFuncionality
{
	/// <summary>
	/// Applies settings.
	/// </summary>
	/// <returns>true if succeeded.</returns>
	public override bool ApplySettings() => true;

	/// <summary>
	/// Set power lamp.
	/// </summary>
	public void SetPowerLamp() => ShowInfo(Properties.Resources.M_SetPowerLamp);

	/// <summary>
	/// Switch on fan.
	/// </summary>
	public void SwitchOnFan() => ShowInfo(Properties.Resources.M_FanOn);

	/// <summary>
	/// Switch off fan.
	/// </summary>
	public void SwitchOffFan() => ShowInfo(Properties.Resources.M_FanOff);

	/// <summary>
	/// Switch on lamp.
	/// </summary>
	public void SwitchOnLamp() => ShowInfo(Properties.Resources.M_SolarLampOn);

	/// <summary>
	/// Switch off lamp.
	/// </summary>
	public void SwitchOffLamp() => ShowInfo(Properties.Resources.M_SolarLampOff);

	/// <summary>
	/// Switch on solar simulator.
	/// </summary>
	public void SwitchOnSolarSimulator() => ShowInfo(Properties.Resources.M_SolarSimulatorOn);

	/// <summary>
	/// Switch off solar simulator.
	/// </summary>
	public void SwitchOffSolarSimulator() => ShowInfo(Properties.Resources.M_SolarSimulatorOff);
}
