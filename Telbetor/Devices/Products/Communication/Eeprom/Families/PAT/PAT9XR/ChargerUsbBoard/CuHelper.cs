/*
 * Maps a charger USB board measurement container onto a Status object. Power-key and power-off
 * flags come from the power-down state and the second virtual key value. The charging status and
 * battery value come from the power-down state and the battery reading. ModifyStatus runs the
 * power-down update first and then the battery update; both read the same container entries but
 * write different Status members.
 */
using Telbetor.Devices.ElvaLix.Containers;
using Telbetor.Devices.Products.Communication.Eeprom.Families.MIC2511.ChargerUsbBoard.Enums;
using Telbetor.Devices.Products.Communication.Eeprom.Families.PAT.PAT86.Containers;

namespace Telbetor.Devices.Products.Communication.Eeprom.Families.PAT.PAT9XR.ChargerUsbBoard;

public static class CuHelper
{
    public static void ModifyStatus(MeasurementsContainer container, Status status)
    {
        ModifyPowerDownStatus(container, status);
        ModifyBatteryChargingStatus(container, status);
    }

    private static void ModifyPowerDownStatus(MeasurementsContainer container, Status status)
    {
        // All three flags are cleared first, so at most one is set by the checks below and no flag
        // from an earlier call survives.
        status.SetStatusFlags((uint)Status.FlagPowerKeyPressed, false);
        status.SetStatusFlags((uint)Status.FlagPowerKeyShortPressed, false);
        status.SetStatusFlags((uint)Status.FlagSwitchedPowerOff, false);

        // A power-down state of 0 wins over any key value. Otherwise a key value of 2 means a
        // short press and any other non-zero value means a press. For example, state 1 with key 3
        // sets only FlagPowerKeyPressed, and key 0 sets no flag.
        if (container.GetValue<byte>(IdValueEnum.POWER_DOWN_STATE_ON_OFF_MNT) == 0)
        {
            status.SetStatusFlags((uint)Status.FlagSwitchedPowerOff, true);
        }
        else if ((byte)container.ContainerResults[IdValueEnum.HW_VIRT_KEYS2] == 2)
        {
            status.SetStatusFlags((uint)Status.FlagPowerKeyShortPressed, true);
        }
        else if ((byte)container.ContainerResults[IdValueEnum.HW_VIRT_KEYS2] > 0)
        {
            status.SetStatusFlags((uint)Status.FlagPowerKeyPressed, true);
        }
    }

    private static void ModifyBatteryChargingStatus(MeasurementsContainer container, Status status)
    {
        var stateBatteryValue = (sbyte)container.ContainerResults[IdValueEnum.BATT_STATE]; // battery level in percent

        // Charging stays the result whenever the Equal check below on the power-down entry fails.
        status.ChargingStatus = SmsContainerChargingStatus.BATT_CHRG_SMS_CHARGING;

        if (container.Equal(IdValueEnum.POWER_DOWN_STATE_ON_OFF_MNT))
        {
            status.ChargingStatus = container.GetValue<byte>(IdValueEnum.POWER_DOWN_STATE_ON_OFF_MNT) > 0
                ? SmsContainerChargingStatus.BATT_CHRG_SMS_CHARGING
                : SmsContainerChargingStatus.BATT_CHRG_SMS_BATTERY_NOT_CONNECTED;
        }

        status.BatteryStateValue = stateBatteryValue;

        // When the branch above chose not connected, the battery reading is replaced by NaN, so a
        // power-down state of 0 hides any percentage.
        if (status.ChargingStatus == SmsContainerChargingStatus.BATT_CHRG_SMS_BATTERY_NOT_CONNECTED)
        {
            status.BatteryStateValue = double.NaN;
        }
    }
}
