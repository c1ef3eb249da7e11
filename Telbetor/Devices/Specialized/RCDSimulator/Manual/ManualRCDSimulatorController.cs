/*
 * Manual RCD simulator controller: each command becomes an on-screen message through ShowInfo, and
 * the operator carries it out by hand, so no instrument is driven from this code.
 */
using System.Globalization;
using Telbetor.Devices.Specialized.Properties;
using Telbetor.SF;
using Telbetor.ComponentModel;

namespace Telbetor.Devices.Specialized.RCDSimulator.Manual
{
    [ComponentDataStoragePlace("Manual")]
    [ComponentDescription("CID_ManualRCDSimulatorController")]
    [DeviceControllerOpenAccessTime(DeviceControllerOpenAccessTime.OnDeviceUse)]
    public class ManualRCDSimulatorController : ManualDeviceController<ManualSimpleControllerSettings>, IRCDSimulatorFunctionality, ISecureDevice
    {
        public void SetTime(ushort timeRCD)
        {
            // ms
            ShowInfo(Resources.M_RCDSimulator_SetTime + timeRCD.ToString("0.#####", CultureInfo.InvariantCulture) + " [ms]");
        }

        public void SetStartSimulator()
        {
            ShowInfo(Resources.M_RCDSimulator_SetStart);
        }

        public void SetStopSimulator()
        {
            ShowInfo(Resources.M_RCDSimulator_SetStop);
        }

        public override bool ApplySettings() {
            return true;
        }

        public void SecureDevice()
        {
            // Securing the device only repeats the stop prompt, asking the operator to stop the
            // simulator.
            SetStopSimulator();
        }
    }
}
