/*
 * Numbers the MPI506 ranges in blocks. Each block's first member is cast from a RangesSDMinMax
 * lower bound and carries a Description naming that bound, and the members after it count up by
 * one. For example, U_SD1_MAINS_LN_2 is 0x40, LN_3 is 0x41 and U_SD1_MAINS_TOUCH is 0x4A.
 */
using System.ComponentModel;

namespace Telbetor.Devices.Products.Communication.Eeprom.Families.Mpi.MPI506.Enums;

public enum Ranges
{
    [Description(nameof(RangesSDMinMax.SD0Min))]
    U_SD0_BAT = (byte)RangesSDMinMax.SD0Min,
    U_SD0_RANGE,
    SD0_ADAPTER_CODE,
    SD0_ADAPTER_KEY,
    SD0_TEMP_MEAS,

    [Description(nameof(RangesSDMinMax.SD1Min))]
    U_SD1_MAINS_LN_2 = (byte)RangesSDMinMax.SD1Min,
    U_SD1_MAINS_LN_3,

    U_SD1_MAINS_LPE_0,
    U_SD1_MAINS_LPE_1,
    U_SD1_MAINS_LPE_2,
    U_SD1_MAINS_LPE_3,

    U_SD1_MAINS_NPE_0,
    U_SD1_MAINS_NPE_1,
    U_SD1_MAINS_NPE_2,
    U_SD1_MAINS_NPE_3,

    U_SD1_MAINS_TOUCH,

    U_SD1_RCONT_0,
    U_SD1_RCONT_1,

    /// <summary>
    /// The explicit 0x4F skips 0x4D and 0x4E, which makes U_SD1_LOOP_LN 0x50 and U_SD1_LOOP_NPE
    /// 0x52.
    /// </summary>
    U_SD1_RISO_4 = 0x4F,

    U_SD1_LOOP_LN,

    U_SD1_LOOP_LPE,
    U_SD1_LOOP_NPE,

    [Description(nameof(RangesSDMinMax.SD2Min))]
    U_SD2_LOOP_UP = (byte)RangesSDMinMax.SD2Min,
    I_SD2_RCONT,

    I_SD2_RISO_0,
    I_SD2_RISO_1,
    I_SD2_RISO_2,
    I_SD2_RISO_3,

    I_SD2_RE,

    U_SD2_UP,

    [Description(nameof(RangesSDMinMax.SD1IntMin))]
    U_SD1_RE_SE_INT_0 = (byte)RangesSDMinMax.SD1IntMin,
    U_SD1_RE_SE_INT_1,
    U_SD1_RE_SE_INT_2,

    U_SD1_RE_HE_INT_0,
    U_SD1_RE_HE_INT_1,
    U_SD1_RE_HE_INT_2,

    [Description(nameof(RangesSDMinMax.SD2IntMin))]
    I_SD2_RE_INT = (byte)RangesSDMinMax.SD2IntMin
}
