/*
 * Numbers the MPI51X measuring-board ranges using the same band starts as its RangesSDMinMax,
 * written as literals rather than casts: 0x00, 0x40, 0x80, 0xC0 and 0xE1. Members after each start
 * count up by one, so their values depend on declaration order within the block.
 */
namespace Telbetor.Devices.Products.Communication.Eeprom.Families.Mpi.MPI51X.MeasBoard.Enums;

public enum Ranges
{
    U_SD0_BAT = 0x00,
    U_SD0_RANGE,
    SD0_ADAPTER_CODE,
    SD0_ADAPTER_KEY,
    SD0_TEMP_MEAS,

    U_SD1_MAINS_LN_2 = 0x40,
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

    U_SD1_MAINS_ES_L1_0,
    U_SD1_MAINS_ES_L1_1,
    U_SD1_MAINS_ES_L1_2,
    U_SD1_MAINS_ES_L1_3,

    U_SD1_MAINS_ES_N_0,
    U_SD1_MAINS_ES_N_1,
    U_SD1_MAINS_ES_N_2,
    U_SD1_MAINS_ES_N_3,

    U_SD1_MAINS_ES_PE_0,
    U_SD1_MAINS_ES_PE_1,
    U_SD1_MAINS_ES_PE_2,
    U_SD1_MAINS_ES_PE_3,

    U_SD1_RCONT_0,
    U_SD1_RCONT_1,

    U_SD1_RISO_0,
    U_SD1_RISO_1,

    U_SD1_LOOP_LN,
    U_SD1_LOOP_LPE,
    U_SD1_LOOP_NPE,

    /// <summary>
    /// The SD1 block before this ends at U_SD1_LOOP_NPE = 0x5D, below SD1Max at 0x7F.
    /// </summary>
    U_SD2_LOOP_UP = 0x80,
    I_SD2_RCONT,

    I_SD2_RISO_0,
    I_SD2_RISO_1,
    I_SD2_RISO_2,
    I_SD2_RISO_3,

    I_SD2_RE,

    U_SD2_UP,

    I_SD2_CLAMP_2,
    I_SD2_CLAMP_3,
    I_SD2_CLAMP_4,

    /// <summary>
    /// The four Int groups of three fill 0xC0 through 0xCB.
    /// </summary>
    U_SD1_RE_SE_INT_0 = 0xC0,
    U_SD1_RE_SE_INT_1,
    U_SD1_RE_SE_INT_2,

    U_SD1_RE_HE_INT_0,
    U_SD1_RE_HE_INT_1,
    U_SD1_RE_HE_INT_2,

    U_SD1_RE_ES_H_INT_0,
    U_SD1_RE_ES_H_INT_1,
    U_SD1_RE_ES_H_INT_2,

    U_SD1_RE_ES_S_INT_0,
    U_SD1_RE_ES_S_INT_1,
    U_SD1_RE_ES_S_INT_2,

    I_SD2_RE_INT = 0xE1,
    I_SD2_CLAMP_16kS_INT_0,
    I_SD2_CLAMP_16kS_INT_1,
    I_SD2_CLAMP_32kS_INT_2,
    I_SD2_CLAMP_64kS_INT_3
}
