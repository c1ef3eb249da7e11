/*
 * Byte range codes grouped by kind: groups of seven for the voltage and offset ranges, groups of
 * three for the current ranges, and groups of five for the clamp ranges.
 */
namespace Telbetor.Devices.Products.Communication.Eeprom.Families.MRU.MRU30.Enums
{
  public enum RangeEnum : byte
  {

    RANGE_UHE_0 = 0,
    RANGE_UHE_1 = 1,
    RANGE_UHE_2 = 2,
    RANGE_UHE_3 = 3,
    RANGE_UHE_4 = 4,
    RANGE_UHE_5 = 5,
    RANGE_UHE_6 = 6,

    //*******************

    RANGE_USE_0 = 7,
    RANGE_USE_1 = 8,
    RANGE_USE_2 = 9,
    RANGE_USE_3 = 10,
    RANGE_USE_4 = 11,
    RANGE_USE_5 = 12,
    RANGE_USE_6 = 13,

    //******************

    RANGE_UHES_0 = 14,
    RANGE_UHES_1 = 15,
    RANGE_UHES_2 = 16,
    RANGE_UHES_3 = 17,
    RANGE_UHES_4 = 18,
    RANGE_UHES_5 = 19,
    RANGE_UHES_6 = 20,


    //******************

    RANGE_USES_0 = 21,
    RANGE_USES_1 = 22,
    RANGE_USES_2 = 23,
    RANGE_USES_3 = 24,
    RANGE_USES_4 = 25,
    RANGE_USES_5 = 26,
    RANGE_USES_6 = 27,


    /// <summary>
    /// The seven voltage groups run without gaps from 0 to 34, so RANGE_UOFFSET_n is 28+n.
    /// </summary>
    RANGE_UOFFSET_0 = 28,
    RANGE_UOFFSET_1 = 29,
    RANGE_UOFFSET_2 = 30,
    RANGE_UOFFSET_3 = 31,
    RANGE_UOFFSET_4 = 32,
    RANGE_UOFFSET_5 = 33,
    RANGE_UOFFSET_6 = 34,


    RANGE_IRE_0 = 35,
    RANGE_IRE_1 = 36,
    RANGE_IRE_2 = 37,

    RANGE_IRES_0 = 38,
    RANGE_IRES_1 = 39,
    RANGE_IRES_2 = 40,

    RANGE_I_OFFSET_0 = 41,
    RANGE_I_OFFSET_1 = 42,
    RANGE_I_OFFSET_2 = 43,

    RANGE_IRE_CLAMPS_0 = 44,
    RANGE_IRE_CLAMPS_1 = 45,
    RANGE_IRE_CLAMPS_2 = 46,
    RANGE_IRE_CLAMPS_3 = 47,
    RANGE_IRE_CLAMPS_4 = 48,

    RANGE_IRE_CLAMPS_OFFSET_0 = 49,
    RANGE_IRE_CLAMPS_OFFSET_1 = 50,
    RANGE_IRE_CLAMPS_OFFSET_2 = 51,
    RANGE_IRE_CLAMPS_OFFSET_3 = 52,
    RANGE_IRE_CLAMPS_OFFSET_4 = 53,

    RANGE_USE_RMS_6 = 54,
    RANGE_UHE_RMS_6 = 55,


    RANGE_URCONT_3 = 56,

    RANGE_URCONT_5 = 57,
    RANGE_URCONT_6 = 58,

    /// <summary>
    /// Value 59 is unused; the run resumes at 60 and continues from 61 to 65 for the clamp RMS
    /// ranges.
    /// </summary>
    RANGE_IRCONT_0 = 60,


    RANGE_IRE_CLAMPS_RMS_0 = 61,
    RANGE_IRE_CLAMPS_RMS_1 = 62,
    RANGE_IRE_CLAMPS_RMS_2 = 63,
    RANGE_IRE_CLAMPS_RMS_3 = 64,
    RANGE_IRE_CLAMPS_RMS_4 = 65,
  }
}
