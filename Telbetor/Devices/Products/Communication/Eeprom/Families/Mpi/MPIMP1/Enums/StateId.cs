/*
 * Numbers the logical state signals with explicit values that run without gaps from ADAPTER_LED at
 * 0 to IS_BAT_CHANGE at 34. Each member's value is therefore its position in the list.
 */
namespace Telbetor.Devices.Products.Communication.Eeprom.Families.Mpi.MPIMP1.Enums
{
    /// <summary>
    /// Идентификаторы состояний
    /// </summary>
    public enum StateId : int
    {
        ADAPTER_LED = 0,
        IS_ON_OFF = 1,
        AC_EN = 2,
        U_7V_EN = 3,
        U_12V_EN = 4,
        ISO_EN = 5,
        BUZZER_EN = 6,
        IS_RE_T_BLOCKED = 7,
        ISO_DISCHARGE = 8,
        /// <summary>
        /// Each letter of the MUX2, MUX3 and MUX4 lines gets its own value, at 9-10, 11-13 and
        /// 14-15.
        /// </summary>
        MUX2_A = 9,
        MUX2_B = 10,
        MUX3_A = 11,
        MUX3_B = 12,
        MUX3_C = 13,
        MUX4_A = 14,
        MUX4_B = 15,
        ISO_I_A = 16,
        ISO_I_B = 17,
        ISO_GEN_RANGE = 18,
        RCD_A = 19,
        RCD_B = 20,
        RNG_A = 21,
        RNG_B = 22,
        RNG_C = 23,
        Z_ZW2 = 24,
        BUZZER_SOUND = 25,
        IS_RCD_T_BLOCKED = 26,
        /// <summary>
        /// The U_MUX lines likewise take one value per letter, from 27 to 30.
        /// </summary>
        U_MUX_A = 27,
        U_MUX_B = 28,
        U_MUX_C = 29,
        U_MUX_D = 30,
        RCD_GEN_RANGE = 31,
        IS_RCD_PRESENCE = 32,
        IS_RCD_CUTOFF = 33,
        IS_BAT_CHANGE = 34
    }
}
