/*
 * Charging states 0 to 5 with no gaps; STATE_CHARGING_IDLE is 0 and so the default value.
 */
namespace Telbetor.Devices.Products.Communication.Eeprom.Families.PAT.PAT86.Enums;

public enum StateCharging
{
    STATE_CHARGING_IDLE       = 0,
    STATE_CHARGING_WAIT       = 1,
    STATE_CHARGING_PRE        = 2,
    STATE_CHARGING_CHILL      = 3,
    STATE_CHARGING_FAST_INIT  = 4,
    STATE_CHARGING_FAST_CHARGE = 5,
}
