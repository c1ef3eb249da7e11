/*
 * Calibration coefficient ids numbered explicitly from 0 to 136 in blocks for PRE, RBEEP, RCONT,
 * RE, RCD, RISO, LOOP, IRMS, BATTERY, ACCU and display contrast, with alias names for some block
 * bases and counts and 0xFFFF as an end marker.
 */
namespace Telbetor.Devices.Products.Communication.FS.Families.MPI520;

public enum CalibrationCoefficientID
{
    /// <summary>
    /// PRE ids come in R0 and R1 pairs for AC and DC on the LN, LPE and NPE paths: 3 paths times 2
    /// kinds times 2 ranges give 12 ids, 0 to 11.
    /// </summary>
    COEF_PRE_U_AC_LN_R0 = 0,
    COEF_PRE_U_AC_LN_R1 = 1,
    COEF_PRE_U_AC_LPE_R0 = 2,
    COEF_PRE_U_AC_LPE_R1 = 3,
    COEF_PRE_U_AC_NPE_R0 = 4,
    COEF_PRE_U_AC_NPE_R1 = 5,
    COEF_PRE_U_DC_LN_R0 = 6,
    COEF_PRE_U_DC_LN_R1 = 7,
    COEF_PRE_U_DC_LPE_R0 = 8,
    COEF_PRE_U_DC_LPE_R1 = 9,
    COEF_PRE_U_DC_NPE_R0 = 10,
    COEF_PRE_U_DC_NPE_R1 = 11,
    COEF_RBEEP_U_FORWARD_R0 = 12,
    COEF_RBEEP_U_FORWARD_R1 = 13,
    COEF_RBEEP_I_FORWARD_R0 = 14,
    COEF_RBEEP_R_FORWARD_R0 = 15,
    COEF_RCONT_U_FORWARD_R0 = 16,
    COEF_RCONT_U_FORWARD_R1 = 17,
    COEF_RCONT_I_FORWARD_R0 = 18,
    COEF_RCONT_R_FORWARD_R0 = 19,
    COEF_RCONT_U_REVERSED_R0 = 20,
    COEF_RCONT_U_REVERSED_R1 = 21,
    COEF_RCONT_I_REVERSED_R0 = 22,
    COEF_RCONT_R_REVERSED_R0 = 23,
    /// <summary>
    /// C# lets a member refer to one declared later, so this alias equals COEF_RE_U_50HZ_NORM_R0,
    /// 24, and Enum.GetName of 24 returns only one of the two names.
    /// </summary>
    COEF_RE_U = COEF_RE_U_50HZ_NORM_R0,
    COEF_RE_U_50HZ_NORM_R0 = 24,
    COEF_RE_U_50HZ_NORM_R1 = 25,
    COEF_RE_U_50HZ_NORM_R2 = 26,
    COEF_RE_U_50HZ_NORM_R3 = 27,
    /// <summary>
    /// The RE U block holds 16 ids: 50 Hz NORM 24 to 27, 50 Hz EXT 28 to 31, 60 Hz NORM 32 to 35
    /// and 60 Hz EXT 36 to 39.
    /// </summary>
    COEF_RE_U_50HZ_EXT_R0 = 28,
    COEF_RE_U_50HZ_EXT_R1 = 29,
    COEF_RE_U_50HZ_EXT_R2 = 30,
    COEF_RE_U_50HZ_EXT_R3 = 31,
    COEF_RE_U_60HZ_NORM_R0 = 32,
    COEF_RE_U_60HZ_NORM_R1 = 33,
    COEF_RE_U_60HZ_NORM_R2 = 34,
    COEF_RE_U_60HZ_NORM_R3 = 35,
    COEF_RE_U_60HZ_EXT_R0 = 36,
    COEF_RE_U_60HZ_EXT_R1 = 37,
    COEF_RE_U_60HZ_EXT_R2 = 38,
    COEF_RE_U_60HZ_EXT_R3 = 39,
    /// <summary>
    /// COEF_RE_I aliases 40; the current block has no EXT ranges, only NORM for 50 Hz, 40 to 43,
    /// and 60 Hz, 44 to 47.
    /// </summary>
    COEF_RE_I = COEF_RE_I_50HZ_NORM_R0,
    COEF_RE_I_50HZ_NORM_R0 = 40,
    COEF_RE_I_50HZ_NORM_R1 = 41,
    COEF_RE_I_50HZ_NORM_R2 = 42,
    COEF_RE_I_50HZ_NORM_R3 = 43,
    COEF_RE_I_60HZ_NORM_R0 = 44,
    COEF_RE_I_60HZ_NORM_R1 = 45,
    COEF_RE_I_60HZ_NORM_R2 = 46,
    COEF_RE_I_60HZ_NORM_R3 = 47,
    COEF_THUMB_TACK = 48,
    /// <summary>
    /// RCD_GEN, RCD_GEN_IMAX and RCD_RE each take six ranges R0 to R5: 49 to 54, 55 to 60 and 61 to
    /// 66.
    /// </summary>
    COEF_RCD_GEN_R0 = 49,
    COEF_RCD_GEN_R1 = 50,
    COEF_RCD_GEN_R2 = 51,
    COEF_RCD_GEN_R3 = 52,
    COEF_RCD_GEN_R4 = 53,
    COEF_RCD_GEN_R5 = 54,
    COEF_RCD_GEN_IMAX_R0 = 55,
    COEF_RCD_GEN_IMAX_R1 = 56,
    COEF_RCD_GEN_IMAX_R2 = 57,
    COEF_RCD_GEN_IMAX_R3 = 58,
    COEF_RCD_GEN_IMAX_R4 = 59,
    COEF_RCD_GEN_IMAX_R5 = 60,
    COEF_RCD_RE_R0 = 61,
    COEF_RCD_RE_R1 = 62,
    COEF_RCD_RE_R2 = 63,
    COEF_RCD_RE_R3 = 64,
    COEF_RCD_RE_R4 = 65,
    COEF_RCD_RE_R5 = 66,
    COEF_RISO_UHV_0 = 67,
    COEF_RISO_UHV_1 = 68,
    COEF_RISO_UHV_2 = 69,
    COEF_RISO_UHV_3 = 70,
    COEF_RISO_UHV_4 = 71,
    COEF_RISO_I_0 = 72,
    COEF_RISO_I_1 = 73,
    COEF_RISO_I_2 = 74,
    COEF_RISO_I_3 = 75,
    COEF_RISO_DAC_0 = 76,
    COEF_RISO_DAC_1 = 77,
    COEF_RISO_DAC_2 = 78,
    COEF_RISO_DAC_3 = 79,
    COEF_RISO_DAC_4 = 80,
    COEF_LOOP_U_LPE_R0 = 81,
    COEF_LOOP_U_LN_R0 = 82,
    COEF_LOOP_U_NPE_R0 = 83,
    COEF_LOOP_UP = 84,
    COEF_LOOP_A15LO_20 = 85,
    COEF_LOOP_A15LO_200 = 86,
    COEF_LOOP_A15LO_2000 = 87,
    COEF_LOOP_RZW = 88,
    COEF_LOOP_U_KEY = 89,
    COEF_LOOP_R_WIRE_WS_01 = 90,
    COEF_LOOP_R_WIRE_WS_02 = 91,
    COEF_LOOP_R_WIRE_1_2m = 92,
    COEF_LOOP_R_WIRE_5m = 93,
    COEF_LOOP_R_WIRE_10m = 94,
    COEF_LOOP_R_WIRE_20m = 95,
    COEF_LOOP_TEMP = 96,
    COEF_IRMS_HARD_R0 = 97,
    COEF_IRMS_HARD_R1 = 98,
    COEF_IRMS_HARD_R2 = 99,
    COEF_IRMS_HARD_R3 = 100,
    COEF_IRMS_HARD_R4 = 101,
    COEF_IRMS_HARD_R5 = 102,
    /// <summary>
    /// COEF_BATTERY_BASE aliases COEF_BATTERY_R0, 103; the next id, 104, is COEF_RCD_GEN_R_S3,
    /// which sits apart from the RCD_GEN block at 49 to 60.
    /// </summary>
    COEF_BATTERY_BASE = COEF_BATTERY_R0,
    COEF_BATTERY_R0 = 103,
    COEF_RCD_GEN_R_S3 = 104,
    COEF_BATTERY_TEMP = 105,
    COEF_ACCU_CONST_0 = 106,
    COEF_ACCU_CONST_1 = 107,
    COEF_ACCU_CONST_2 = 108,
    COEF_ACCU_CONST_3 = 109,
    COEF_ACCU_CONST_4 = 110,
    COEF_ACCU_CONST_5 = 111,
    COEF_ACCU_CONST_6 = 112,
    COEF_ACCU_CONST_7 = 113,
    COEF_ACCU_CONST_8 = 114,
    ACCU_VOLTAGE_LOBAT_LEVEL = 115,
    ACCU_VOLTAGE_BATTERY_DEAD_LEVEL = 116,
    COEF_BATTERY_CONST_0 = 117,
    COEF_BATTERY_CONST_1 = 118,
    COEF_BATTERY_CONST_2 = 119,
    COEF_BATTERY_CONST_3 = 120,
    COEF_BATTERY_CONST_4 = 121,
    COEF_BATTERY_CONST_5 = 122,
    COEF_BATTERY_CONST_6 = 123,
    COEF_BATTERY_CONST_7 = 124,
    COEF_BATTERY_CONST_8 = 125,
    COEF_BATTERY_CONST_9 = 126,
    TURN_OFF_BATTERY_LEVEL = 127,
    ACCU_DISCHARGE_VOLTAGE_LOBAT_LEVEL = 128,
    ACCU_DISCHARGE_VOLTAGE_BATTERY_DEAD_LEVEL = 129,
    COEF_AUTOZERO_RE = 130,
    /// <summary>
    /// Shares 131 with COEF_DISPLAY_CONTRAST_LEVEL_1; 131 equals the number of ids 0 to 130, and
    /// COEF_COUNT_VER_2 at 134 likewise equals the number of ids 0 to 133 once the three contrast
    /// levels are added.
    /// </summary>
    COEF_COUNT_VER_1 = 131,
    COEF_DISPLAY_CONTRAST_LEVEL_1 = 131,
    COEF_DISPLAY_CONTRAST_LEVEL_2 = 132,
    COEF_DISPLAY_CONTRAST_LEVEL_3 = 133,
    COEF_COUNT_VER_2 = 134,
    COEF_COUNT = 135,
    COEF_NONE = 136,
    /// <summary>
    /// COEF_END is 0xFFFF, the largest ushort and far above every other id; the coeffID of
    /// IMeasures.MeasureIntegrator and the indexes of ICoefficientsKnobOperation are ushort, so
    /// every value here fits them.
    /// </summary>
    COEF_END = 0xffff,
}
