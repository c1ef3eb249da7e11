/*
 * Codes 0 to 3, numbered implicitly after NONE, so SUPPLY_ON_LN_INV is 3.
 */
namespace Telbetor.Devices.Products.Communication.Eeprom.Families.EVSE.EVSE100.CrossControlBoard.Enums;

public enum SupplyStatus
{
    SUPPLY_STATUS_NONE = 0,
    SUPPLY_STATUS_WAIT_FOR_SUPPLY,
    SUPPLY_STATUS_SUPPLY_ON,
    SUPPLY_STATUS_SUPPLY_ON_LN_INV
}
