namespace Telbetor.Devices.Products.Communication.Eeprom.Families.Mpi.MPIMP1.Enums
{
    /// <summary>
    /// Диапазоны измерений МИУ-П1
    /// </summary>
    /// <remarks>
    /// Есть ограничения на максимум и минимум диапазонов в разных измерениях.
    ///   Такие ограничения сделаны нарочно, чтобы появилась отладочная информация, если при добавлении
    ///   очередного диапазона он попадет не в тот (или выйдет за границу).
    /// </remarks>
    public enum Ranges : int
    {
        /// <summary>
        /// Диапазон [0;63]
        /// </summary>
        U_SD0_BAT = 0,

        /// <summary>
        /// Members from here to SD0_TEMP_MEAS belong to the SD0 block, which RangesSDMinMax bounds
        /// to [0;63].
        /// </summary>
        U_SD0_RANGE = 1,

        /// <summary>
        /// код адаптера
        /// </summary>
        SD0_ADAPTER_CODE = 2,

        /// <summary>
        /// состояние кнопки
        /// </summary>
        SD0_ADAPTER_KEY = 3,

        /// <summary>
        /// The SD0 block uses only 0–4 so far, leaving 5–63 free for new SD0 ranges.
        /// </summary>
        SD0_TEMP_MEAS = 4,

        /// <summary>
        /// Диапазон [64;127]
        /// </summary>
        U_SD1_MAINS_LN_2 = 64,

        /// <summary>
        /// SD1 values run 65–110 without gaps. New SD1 ranges must stay within SD1Max = 127.
        /// </summary>
        U_SD1_MAINS_LN_3 = 65,
        U_SD1_MAINS_L2N_2 = 66,
        U_SD1_MAINS_L2N_3 = 67,
        U_SD1_MAINS_L3N_2 = 68,
        U_SD1_MAINS_L3N_3 = 69,
        U_SD1_MAINS_LPE_0 = 70,
        U_SD1_MAINS_LPE_1 = 71,
        U_SD1_MAINS_LPE_2 = 72,
        U_SD1_MAINS_LPE_3 = 73,
        U_SD1_MAINS_L2PE_2 = 74,
        U_SD1_MAINS_L2PE_3 = 75,
        U_SD1_MAINS_L3PE_2 = 76,
        U_SD1_MAINS_L3PE_3 = 77,
        U_SD1_MAINS_NPE_0 = 78,
        U_SD1_MAINS_NPE_1 = 79,
        U_SD1_MAINS_NPE_2 = 80,
        U_SD1_MAINS_NPE_3 = 81,
        U_SD1_MAINS_L1L2_2 = 82,
        U_SD1_MAINS_L1L2_3 = 83,
        U_SD1_MAINS_L2L3_2 = 84,
        U_SD1_MAINS_L2L3_3 = 85,
        U_SD1_MAINS_L1L3_2 = 86,
        U_SD1_MAINS_L1L3_3 = 87,
        U_SD1_MAINS_TOUCH = 88,
        U_SD1_RCONT_0 = 89,
        U_SD1_RCONT_1 = 90,
        U_SD1_L1L2_RCONT_0 = 91,
        U_SD1_L1L2_RCONT_1 = 92,
        U_SD1_L2L3_RCONT_0 = 93,
        U_SD1_L2L3_RCONT_1 = 94,
        U_SD1_L3L1_RCONT_0 = 95,
        U_SD1_L3L1_RCONT_1 = 96,
        U_SD1_NPE_RCONT_0 = 97,
        U_SD1_NPE_RCONT_1 = 98,
        U_SD1_RISO_0 = 99,
        U_SD1_RISO_1 = 100,
        U_SD1_LOOP_LN = 101,
        U_SD1_LOOP_L2N = 102,
        U_SD1_LOOP_L3N = 103,
        U_SD1_LOOP_LPE = 104,
        U_SD1_LOOP_L2PE = 105,
        U_SD1_LOOP_L3PE = 106,
        U_SD1_LOOP_NPE = 107,
        U_SD1_LOOP_L1L2 = 108,
        U_SD1_LOOP_L2L3 = 109,
        U_SD1_LOOP_L1L3 = 110,

        /// <summary>
        /// Диапазон [128;191]
        /// </summary>
        U_SD2_LOOP_UP = 128, // [0;100]В

        I_SD2_RCONT = 129,
        I_SD2_RISO_0 = 130,
        I_SD2_RISO_1 = 131,
        I_SD2_RISO_2 = 132,
        I_SD2_RISO_3 = 133,
        I_SD2_RE = 134,
        U_SD2_UP = 135,

        /// <summary>
        /// Диапазон [192;224]
        /// </summary>
        U_SD1_RE_SE_INT_0 = 192,

        /// <summary>
        /// These U_SD1_RE_* members take 192–197. That places them in the SD1Int block [192;224],
        /// not in SD1 [64;127], despite the SD1 in their names.
        /// </summary>
        U_SD1_RE_SE_INT_1 = 193,
        U_SD1_RE_SE_INT_2 = 194,
        U_SD1_RE_HE_INT_0 = 195,
        U_SD1_RE_HE_INT_1 = 196,
        U_SD1_RE_HE_INT_2 = 197,

        /// <summary>
        /// Диапазон [225;255]
        /// </summary>
        I_SD2_RE_INT = 225,
    }

    /// <summary>
    /// These are the bounds of each Ranges block. A new Ranges value must fall inside the Min..Max
    /// pair of its own block, for example SD2 is 128..191.
    /// </summary>
    internal enum RangesSDMinMax : int
    {
        SD0Min = 0,
        SD0Max = 63,

        SD1Min = 64,
        SD1Max = 127,

        SD2Min = 128,
        SD2Max = 191,

        SD1IntMin = 192,
        SD1IntMax = 224,

        SD2IntMin = 225,
        /// <summary>
        /// 255 is the largest value, so every Ranges value fits in one byte.
        /// </summary>
        SD2IntMax = 255
    }
}
