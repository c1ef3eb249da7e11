/*
 * Charging status codes: 0 means not charging and 1 means charging. Codes 2 to 8 each name one
 * condition under which charging is impaired or stopped.
 */
namespace Telbetor.Devices.Products.Communication.Eeprom.Families.MIC2511.ChargerUsbBoard.Enums;

public enum SmsContainerChargingStatus
{
    BATT_CHRG_SMS_NO_CHARGING = 0,
    BATT_CHRG_SMS_CHARGING = 1,
    BATT_CHRG_SMS_INSUFFICIENT_CHARGER_PERFORMANCE = 2,
    BATT_CHRG_SMS_BATTERY_NOT_CONNECTED = 3,
    BATT_CHRG_SMS_TEMPERATURE_TOO_HIGH = 4,
    BATT_CHRG_SMS_TEMPERATURE_TOO_LOW = 5,
    BATT_CHRG_SMS_CHARGING_TIME_EXCEEDED = 6,
    BATT_CHRG_SMS_OVERVOLTAGE_PROTECTION = 7,
    BATT_CHRG_SMS_BATTERY_ERROR = 8
}
