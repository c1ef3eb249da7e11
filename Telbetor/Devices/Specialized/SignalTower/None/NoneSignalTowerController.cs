/*
 * Placeholder signal tower controller that does nothing. Settings always validate with an empty
 * message and always apply, SetSignal ignores its argument, and the button status is always false.
 */
using Telbetor.ComponentModel;
using Telbetor.SF;
using Telbetor.Devices.Specialized.Properties;

namespace Telbetor.Devices.Specialized.SignalTower.None;

/// <summary>
/// Empty Signal Tower controller class
/// </summary>
[ComponentDataStoragePlace("None")]
[ComponentDescription(nameof(Resources.CID_NoneSignalTowerController))]
[DeviceControllerOpenAccessTimeAttribute(DeviceControllerOpenAccessTime.ClosedController)]
public class NoneSignalTowerController : NoneDeviceController, ISignalTowerFunctionality
{
    public override string ValidateSettings()
    {
        return string.Empty;
    }

    public override bool ApplySettings()
    {
        return true;
    }

    public void SetSignal(Signals Signal)
    {

    }

    public bool GetButtonStatus()
    {
        return false;
    }
}
