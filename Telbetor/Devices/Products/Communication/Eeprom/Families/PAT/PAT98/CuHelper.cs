/*
 * Copies power-key and battery readings from a charger board measurement container into a Status,
 * with one helper per concern. PAT95RGetStatus.GetPatStatus calls ModifyStatus after reading the
 * measurement board status, so these values overwrite the matching flags and fields there.
 */
using Telbetor.Devices.ElvaLix.Containers;
using Telbetor.Devices.Products.Communication.Eeprom.Families.MIC2511.ChargerUsbBoard.Enums;
using Telbetor.Devices.Products.Communication.Eeprom.Families.PAT.PAT86.Containers;

namespace Telbetor.Devices.Products.Communication.Eeprom.Families.PAT.PAT98
{
    public static class CuHelper
    {
        public static void ModifyStatus(MeasurementsContainer container, Status status)
        {
            ModifyPowerDownStatus(container, status);
            ModifyBatteryChargingStatus(container, status);
        }

        private static void ModifyPowerDownStatus(MeasurementsContainer container, Status status)
        {
            // A raw value of 2 sets only the short-press flag, any other non-zero value sets only
            // the pressed flag, and 0 clears both, so at most one of the two flags is set
            // afterwards.
            if ((byte)container.ContainerResults[IdValueEnum.BATT_CHRG_SMS_UI_PRESSED] == 2)
            {
                status.SetStatusFlags((uint)Status.FlagPowerKeyShortPressed, true);
                status.SetStatusFlags((uint)Status.FlagPowerKeyPressed, false);
            }
            else if ((byte)container.ContainerResults[IdValueEnum.BATT_CHRG_SMS_UI_PRESSED] > 0)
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
            var batteryState = (sbyte)container.ContainerResults[IdValueEnum.BATT_CHRG_BATTMON_BATTERY_STATE];
            // Charging is the default and is kept when Equal returns false for the battery-present
            // id.
            status.ChargingStatus = SmsContainerChargingStatus.BATT_CHRG_SMS_CHARGING;

            if (container.Equal(IdValueEnum.BATT_CHRG_BATT_PRESENT))
            {
                // A present value above 0 is cast to status 1, and 0 to status 0; for example, a
                // stored 3 gives 1.
                status.ChargingStatus = (SmsContainerChargingStatus)(container.GetValue<byte>(IdValueEnum.BATT_CHRG_BATT_PRESENT)> 0 ? 1 : 0);
            }
            
            status.BatteryStateValue = batteryState;
            // When the status is battery-not-connected, the battery state read above is replaced
            // by NaN.
            if (status.ChargingStatus == SmsContainerChargingStatus.BATT_CHRG_SMS_BATTERY_NOT_CONNECTED)
            {
                status.BatteryStateValue = double.NaN;
            }
         
        }
    }
}
