/*
 * Sets status flags and battery fields on a Status object from the values in a measurement
 * container. ModifyStatus runs the power key step first and then the battery step. Both steps only
 * read the container's ContainerResults and write to the given Status, so neither depends on the
 * other's output.
 */
using Telbetor.Devices.ElvaLix.Containers;
using Telbetor.Devices.Products.Communication.Eeprom.Families.MIC2511.ChargerUsbBoard.Enums;
using Telbetor.Devices.Products.Communication.Eeprom.Families.PAT.PAT86.Containers;

namespace Telbetor.Devices.Products.Communication.Eeprom.Families.EVSE.EVSE100.ChargerUsbBoard
{
    /// <summary>
    /// Class contains helper methods for charger usb board.
    /// </summary>
    public static class CuHelper
    {
        /// <summary>
        /// Modifies status flags based on the measurements container data.
        /// </summary>
        /// <param name="container">Measurement result container</param>
        /// <param name="status">Status container.</param>
        public static void ModifyStatus(MeasurementsContainer container, Status status)
        {
            // Both helpers read only the container, so swapping them would change nothing, but
            // each expects the needed IdValueEnum keys to be present in ContainerResults.
            ModifyPowerDownStatus(container, status);
            ModifyBatteryChargingStatus(container, status);
        }
        private static void ModifyPowerDownStatus(MeasurementsContainer container, Status status)
        {
            // The press count is checked for exactly 2 before the general "> 0" branch, since a
            // count of 2 would otherwise take the plain-pressed path. For example, 2 sets
            // short-pressed and clears pressed, 1 or 3 sets pressed and clears short-pressed, and
            // 0 clears both, so the two flags are never both set.
            if ((byte)container.ContainerResults[IdValueEnum.POWER_KEY_PRESS_NUM] == 2)
            {
                status.SetStatusFlags((uint)Status.FlagPowerKeyShortPressed, true);
                status.SetStatusFlags((uint)Status.FlagPowerKeyPressed, false);
            }
            else if ((byte)container.ContainerResults[IdValueEnum.POWER_KEY_PRESS_NUM] > 0)
            {
                status.SetStatusFlags((uint)Status.FlagPowerKeyPressed, true);
                status.SetStatusFlags((uint)Status.FlagPowerKeyShortPressed, false);
            }
            else
            {
                status.SetStatusFlags((uint)Status.FlagPowerKeyPressed, false);
                status.SetStatusFlags((uint)Status.FlagPowerKeyShortPressed, false);
            }
        }
        private static void ModifyBatteryChargingStatus(MeasurementsContainer container, Status status)
        {
            // The battery state is read as a signed byte and stored into BatteryStateValue, which
            // can also hold double.NaN.
            sbyte batteryValue = (sbyte)container.ContainerResults[IdValueEnum.BATTERY_STATE_VALUE];
            status.ChargingStatus = (SmsContainerChargingStatus)(byte)container.ContainerResults[IdValueEnum.BATT_CHRG_SMS_CHARGING_STATUS];
            status.BatteryStateValue = batteryValue;
            // ChargingStatus is assigned first so this check sees the new value; when no battery
            // is connected, the NaN replaces the battery value that was just written.
            if (status.ChargingStatus == SmsContainerChargingStatus.BATT_CHRG_SMS_BATTERY_NOT_CONNECTED)
            {
                status.BatteryStateValue = double.NaN;
            }
        }
    }
}
