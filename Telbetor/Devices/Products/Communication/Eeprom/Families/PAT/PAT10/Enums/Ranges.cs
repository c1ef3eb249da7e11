namespace Telbetor.Devices.Products.Communication.Eeprom.Families.PAT.PAT10.Enums
{
    /// <summary>
    /// Диапазоны для PAT16.
    /// </summary>
    public enum Ranges : int
    {
        /// <summary>
        /// The voltage ranges are implicit, from 0 to 18.
        /// </summary>
        RANGE_U_MAINS_LN_3,
        RANGE_U_MAINS_LPE_1,
        RANGE_U_MAINS_LPE_3,
        // напряжение НПЕ 1 канал
        RANGE_U_MAINS_NPE_1,
        // напряжение НПЕ 3 канал
        RANGE_U_MAINS_NPE_3,
        // усилитель 0 канал
        RANGE_U_HV_LN_0_I_SUB,
        // напряжение ЛН 1 канал
        RANGE_U_HV_LN_1_MAINS,
        // напряжение 1 канал
        RANGE_U_HV_LPE_1_PREVOLTAGE,
        // усилитель 0 канал
        RANGE_U_HV_NPE_0_I_SUB,
        // напр. НПЕ 1 канал
        RANGE_U_HV_NPE_1_RISO,
        // канал для измерения на соединении клемма и кнопка в режиме КИ-I и КИ-II
        RANGE_U_LV_BAN_CONPE_0_RPE,
        RANGE_U_LV_BAN_CONPE_2_MAINS,
        // канал для измерения на соединении клемма и кнопка в режиме КИ-I и КИ-II
        RANGE_U_LV_IECPE_CONPE_0_RPE,
        RANGE_U_LV_IECPE_CONPE_2_MAINS,
        // измерение напряжения с усилителя ток 1 канал. режим усилитель тока. место как раз то-же что и у остального измерений напряжения с уст. тока.
        RANGE_U_LV_IECL_GND_1_I_SUB,
        RANGE_U_LV_IECN_GND_1_I_SUB,
        // канал для измерения напряжения с устройства
        RANGE_U_LV_IECLN_2_MAINS,
        RANGE_U_LV_IECLPE_2_MAINS,
        RANGE_U_LV_IECNPE_2_MAINS,
        // ток утечки методом разности 0 и 1 канал
        RANGE_I_IT_0 = 64,
        RANGE_I_IT_1,
        RANGE_I_IT_2,
        RANGE_I_IT_3,
        RANGE_I_DELTA_0,
        RANGE_I_DELTA_1,
        // ток утечки через нейтраль 0 канал
        RANGE_I_IN_0,
        RANGE_I_IN_1,
        // измерение большого сопротивления 0 и 1 канал
        RANGE_I_RPE_0,
        RANGE_I_RPE_1,
        // измерения тока утечки методом Riso 0 и 1 канал
        RANGE_I_RISO_0,
        RANGE_I_RISO_1,
        RANGE_I_RISO_2,
        RANGE_I_RISO_3,
        // измерение усилителя электрического тока
        RANGE_I_SUB_0,
        RANGE_I_SUB_1,
        RANGE_I_SUB_2,
        RANGE_I_SUB_3,
        /// <summary>
        /// The service ranges start at 128, so RANGE_U_SUPPLY = 129 and RANGE_U_TEMPERATURE = 130.
        /// </summary>
        RANGE_U_ACU = 128,
        RANGE_U_SUPPLY,
        RANGE_U_TEMPERATURE,

        /// <summary>
        /// Slots of the manual test's parameter block, one per function in FunctionTypeEnum order
        /// (slot = function code - 1); they share their numbers with the first ranges above.
        /// </summary>
        RANGE_ITOUCH = 0,
        RANGE_IDELTA,
        RANGE_ISUB,
        RANGE_RLN,
        RANGE_RPE10A,
        RANGE_RPE200mA,
        RANGE_RISOLOW,
        RANGE_RISOHIGH
    }
}
