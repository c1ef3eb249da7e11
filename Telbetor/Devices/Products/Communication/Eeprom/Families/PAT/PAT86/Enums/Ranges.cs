/*
 * Measurement range codes in three bands keyed by the top bits of a byte: voltage ranges from 0,
 * current ranges from 64 (bit 6 set) and auxiliary inputs from 128 (bit 7 set).
 */
namespace Telbetor.Devices.Products.Communication.Eeprom.Families.PAT.PAT86.Enums;

public enum Ranges
{
    /// <summary>
    /// Named voltage codes run from 0 to 34 with no gaps, and 35 to 63 are unused.
    /// </summary>
    RANGE_U_MAINS_LN = 0,
    RANGE_U_MAINS_LPE = 1,
    RANGE_U_MAINS_NPE = 2,
    RANGE_U_HV_LN_0_PREVOLTAGE = 3,
    RANGE_U_HV_LN_1_PREVOLTAGE = 4,
    RANGE_U_HV_LN_2_PREVOLTAGE = 5,
    RANGE_U_HV_LPE_2_PREVOLTAGE = 6,
    RANGE_U_HV_NPE_2_PREVOLTAGE = 7,
    RANGE_U_HV_3_RISO = 8,
    RANGE_U_LV_T2I_PIGPE_2_MAINS = 9,
    RANGE_U_LV_IECL_GND_2_I_SUB = 10,
    RANGE_U_LV_IECN_GND_2_I_SUB = 11,
    RANGE_U_LV_IECLN_2_MAINS = 12,
    RANGE_U_LV_IECLPE_2_MAINS = 13,
    RANGE_U_LV_IECNPE_2_MAINS = 14,
    RANGE_U_LV_T2I_PIGPE_0_RPE = 15,
    RANGE_U_LV_T2I_PIGPE_1_RPE = 16,
    RANGE_U_LV_T2U_PIGPE_0_RPE = 17,
    RANGE_U_LV_T2U_PIGPE_1_RPE = 18,
    RANGE_U_LV_IEC_PE_PIGPE_0_RPE = 19,    //RANGE_RMS_12 
    RANGE_U_LV_IEC_PE_PIGPE_1_RPE = 20,    //RANGE_RMS_12 
    RANGE_U_LV_T1U_T2U_0_RPE = 21,
    RANGE_U_LV_T1U_T2U_1_RPE = 22,
    RANGE_U_UWELD_PEAK_FAST_PLUS = 23,
    RANGE_U_UWELD_PEAK_FAST_MINUS = 24,
    RANGE_U_UWELD_PEAK_NORM_PLUS = 25,
    RANGE_U_UWELD_PEAK_NORM_MINUS = 26,
    RANGE_U_LV_W1_GND_2_MAINS = 27,    //RANGE_RMS_12    
    RANGE_U_LV_W2_GND_2_MAINS = 28,    //RANGE_RMS_12    
    RANGE_U_LV_T1U_T1I_2_MAINS = 29,
    RANGE_U_LV_RPE200m1_Rpe200m2_1_RPE = 30,
    RANGE_U_LV_T1U_T2U_2_MAINS = 31,
    RANGE_U_LV_T1I_PIGPE_2_MAINS = 32,
    RANGE_U_HV_0_I_SUB = 33,
    RANGE_U_HV_1_I_SUB = 34,

    /// <summary>
    /// Current codes run from 64 to 93 with no gaps. Since 64 is 0x40, subtracting 64 gives a
    /// zero-based position: RANGE_I_SUB_0 at 80 gives 16.
    /// </summary>
    RANGE_I_IT_0 = 64,
    RANGE_I_IT_1 = 65,
    RANGE_I_IT_2 = 66,
    RANGE_I_IT_3 = 67,
    RANGE_I_DELTA_0 = 68,
    RANGE_I_DELTA_1 = 69,
    RANGE_I_PE_0 = 70,
    RANGE_I_PE_1 = 71,
    RANGE_I_N_0 = 72,
    RANGE_I_N_1 = 73,
    RANGE_I_RPE_0 = 74,
    RANGE_I_RPE_1 = 75,
    RANGE_I_RISO_0 = 76,
    RANGE_I_RISO_1 = 77,
    RANGE_I_RISO_2 = 78,
    RANGE_I_RISO_3 = 79,
    RANGE_I_SUB_0 = 80,
    RANGE_I_SUB_1 = 81,
    RANGE_I_SUB_2 = 82,
    RANGE_I_SUB_3 = 83,
    RANGE_I_CLAMPS_0 = 84,
    RANGE_I_CLAMPS_1 = 85,
    RANGE_I_CLAMPS_2 = 86,
    RANGE_I_CLAMPS_3 = 87,
    RANGE_I_CLAMPS_4 = 88,
    RANGE_I_CLAMPS_5 = 89,
    RANGE_I_IL_0 = 90,
    RANGE_I_IL_1 = 91,
    RANGE_I_IL_2 = 92,
    RANGE_I_UWELD_RMS = 93,


    /// <summary>
    /// Auxiliary codes start at 128 (0x80). 132 and 133 are unnamed, so RANGE_AUX_IN at 134 does
    /// not follow directly after RANGE_WELDER_TEMP.
    /// </summary>
    RANGE_U_ACU = 128,
    RANGE_U_SUPPLY = 129,
    RANGE_U_TEMPERATURE = 130,
    RANGE_WELDER_TEMP = 131,
    RANGE_AUX_IN = 134,
};
