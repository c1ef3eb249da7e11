/*
 * Consecutive codes 0 to 15 that fill four bits. RCD_DEMAG_OK (13) and RCD_MEASURED (15) share
 * this range with the error codes, so not every value here is an error.
 */
namespace Telbetor.Devices.Products.Communication.Eeprom.Families.PAT.PAT8XX.PAT815.Enums;

public enum MeasureRcdErrorEnum
{
    RCD_ERR_MEAS_SET = 0,
    RCD_ERR_STOP     = 1,
    RCD_ERR_TEMP     = 2,
    RCD_ERR_FUSE     = 3,
    RCD_ERR_MOSFET   = 4,
    RCD_ERR_VOLT_LOSS = 5,
    RCD_ERR_UB_OVER_UL = 6,
    RCD_ERR_TOUCH_OVER_TH = 7,
    RCD_ERR_MAINS_PARAM = 8,
    RCD_ERR_DEMAG = 9,
    RCD_ERR_ADC = 10,
    RCD_ERR_OTHER11 = 11,
    RCD_ERR_OTHER12 = 12,
    RCD_DEMAG_OK = 13,

    RCD_UNSPECIFIED    = 14,
    RCD_MEASURED       = 15,
}
