/*
 * Warning codes with WARNING_NO at 0; 8 and 9 are unnamed, so WARNING_VOLT_BAD_FREQ and
 * WARNING_VOLT_SUPPLY jump to 10 and 11.
 */
namespace Telbetor.Devices.Products.Communication.Eeprom.Families.PAT.PAT86.Enums;

public enum WarningsPat9x
{
    WARNING_NO                   = 0,

    WARNING_INTERRUPTED          = 1,
    WARNING_TEMPERATURE          = 2,
    WARNING_RPE_GENERATOR_FAILED = 3,
    WARNING_ERROR1               = 4,
    WARNING_ERROR4               = 5,
    WARNING_NO_MAINS             = 6,
    WARNING_BATTERY_DEAD         = 7,
    WARNING_VOLT_BAD_FREQ        = 10,
    WARNING_VOLT_SUPPLY          = 11,
};
