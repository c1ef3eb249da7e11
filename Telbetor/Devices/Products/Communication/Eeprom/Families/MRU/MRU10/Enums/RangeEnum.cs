/*
 * Range codes in groups of consecutive bytes, with one separate code at 254.
 */
namespace Telbetor.Devices.Products.Communication.Eeprom.Families.MRU.MRU10.Enums
{
  public enum RangeEnum : byte
  {
    RANGE_UHE_0                 = 0,
    RANGE_UHE_1                 = 1,
    RANGE_UHE_2                 = 2,
    RANGE_UHE_3                 = 3,
    RANGE_UHE_4                 = 4,

    //****************

    RANGE_USE_0                 = 6,
    RANGE_USE_1                 = 7,
    RANGE_USE_2                 = 8,
    RANGE_USE_3                 = 9,
    RANGE_USE_4                 = 10,

    //*****************

    RANGE_USES_0                = 12,
    RANGE_USES_1                = 13,
    RANGE_USES_2                = 14,
    RANGE_USES_3                = 15,
    RANGE_USES_4                = 16,

    //*****************

    RANGE_IRE_0                 = 18,
    RANGE_IRE_1                 = 19,

    RANGE_IRES_1                = 20,
    RANGE_IRES_2                = 21,

    //******************

    RANGE_USE_RMS_5             = 22,
    RANGE_UHE_RMS_5             = 23,

    //******************

    RANGE_UESE_RMS_5            = 24,

    //******************

    RANGE_UESE_0                = 25,
    RANGE_UESE_1                = 26,
    RANGE_UESE_2                = 27,
    RANGE_UESE_3                = 28,
    RANGE_UESE_4                = 29,

    //******************

    RANGE_ANALOG_ACU_VOLTAGE    = 254,

  }
}
