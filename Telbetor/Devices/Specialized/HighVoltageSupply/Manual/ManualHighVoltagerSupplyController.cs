/*
 * Runs a high-voltage supply through operator prompts instead of hardware commands. Setter methods
 * show a message with the value formatted to two decimals in invariant culture. The getter asks
 * the operator to type a value and treats any answer other than OK as cancellation. SecureDevice
 * reuses the all-outputs-off prompt, so securing the device always asks the operator to switch
 * everything off.
 */
using System;
using System.Globalization;
using Telbetor.ComponentModel;
using Telbetor.Devices.Specialized.HighVoltageSupply;
using Telbetor.Devices.Specialized.Properties;
using Telbetor.SF;
using Telbetor.Utilities;

namespace Telbetor.Devices.Specialized.HighVoltageSupply.Manual
{
    [ComponentDataStoragePlace("Manual")]
    [ComponentDescription("CID_ManualIHighVoltagerSupplyController")]
    [DeviceControllerOpenAccessTime(DeviceControllerOpenAccessTime.ApplicationStart)]
    public class ManualHighVoltagerSupplyController : ManualDeviceController<ManualSimpleControllerSettings>,
        IHighVoltagerSupplyFunctionality, ISecureDevice
    {
        /// <summary>
        /// Two-decimal invariant formatting rounds and uses a dot. For example, 1234.567 V and
        /// 0.0049 A appear as "1234.57" and "0.00".
        /// </summary>
        public void SetDCVoltage(double voltage, double maxCurrent)
        {
            ShowInfo(string.Concat(
                    Resources.M_PowerSupply_SetDCVoltage,
                    voltage.ToString("0.00", CultureInfo.InvariantCulture), " ",Units.Volt,
                    ". ",
                    Resources.M_PowerSupply_MaxCurrent,
                    " ", maxCurrent.ToString("0.00", CultureInfo.InvariantCulture), " "+Units.Ampere)
            );
        }

        public void SetDCVoltage(double voltage)
        {
            ShowInfo(Resources.M_PowerSupply_SetDCVoltage + voltage.ToString("0.00", CultureInfo.InvariantCulture) + " " + Units.Volt);
        }

        /// <summary>
        /// The operator's typed number is returned as it is, with no range check. Cancelling or
        /// closing the dialog throws OperationCanceledException, which stops the caller's sequence.
        /// </summary>
        public double GetDCVoltage()
        {
            var result = GetDouble(Resources.M_PowerSupply_GetVDC + " (" + Units.Volt + ")");
            if (result.DialogResult == Telbetor.Enums.DialogResultCross.OK)
            {
                return result.DoubleValue;
            }

            throw new OperationCanceledException();
        }

        public void SetDCMaxCurrent(double current)
        {
            ShowInfo(Resources.M_PowerSupply_MaxCurrent + " " + current.ToString("0.00", CultureInfo.InvariantCulture)  + " "+ Units.Ampere);
        }

        /// <summary>
        /// Uses ShowForcingInfo rather than ShowInfo, as the standby prompt also does; the
        /// value-setting prompts use ShowInfo.
        /// </summary>
        public void SetAllPowerSupplyOutputsOff()
        {
            ShowForcingInfo(Resources.M_PowerSupply_SetAllOff);
        }

        /// <summary>
        /// True asks the operator to put the supply in standby, false to take it out of standby.
        /// </summary>
        public void SetPowerSupplyStandby(bool state)
        {
            ShowForcingInfo(state ? Resources.M_PowerSupply_SetStandby : Resources.M_PowerSupply_ResetStandby);
        }

        /// <summary>
        /// There is nothing to send to a manual device, so applying settings always succeeds.
        /// </summary>
        public override bool ApplySettings()
        {
            return true;
        }

        public void SecureDevice()
        {
            SetAllPowerSupplyOutputsOff();
        }
    }
}
