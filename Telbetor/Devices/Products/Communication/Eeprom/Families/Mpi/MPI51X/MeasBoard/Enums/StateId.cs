/*
 * Numbers the MPI51X state identifiers by declaration order, from ADAPTER_LED at 0 to
 * ISO_SC_CURR_SEL at 44, so inserting a member renumbers every later one.
 */
namespace Telbetor.Devices.Products.Communication.Eeprom.Families.Mpi.MPI51X.MeasBoard.Enums;

public enum StateId
{
    ADAPTER_LED,
    AC_EN,
    U_12V_EN,
    ISO_EN,
    BUZZER_EN,
    IS_RE_T_BLOCKED,
    ISO_DISCHARGE,
    MUX2_A,
    MUX2_B,
    MUX3_A,
    MUX3_B,
    MUX4_A,
    MUX4_B,
    ISO_I_A,
    ISO_I_B,
    ISO_GEN_RNG,
    RCD_A,
    RCD_B,
    RNG_A,
    RNG_B,
    RNG_C,
    BUZZER_SOUND,
    IS_RCD_T_BLOCKED,
    MUX_U_A,
    MUX_U_B,
    MUX_U_C,
    MUX_U_D,
    RCD_GEN_RNG_A,
    RCD_GEN_RNG_B,
    IS_RCD_PRESENCE,
    IS_RCD_CUTOFF,
    IS_RCD_SAT,
    ACC_PWR_EN,
    ACC_RS485_SEL,
    CLAMPS_RNG_A,
    CLAMPS_RNG_B,
    CLAMPS_RNG_C,
    LED_R,
    LED_G,
    LED_B,
    RX_LED_EN,
    IS_ANALOG_PRESENT,
    STOP_SW,
    Z_SCR_ON,
    ISO_SC_CURR_SEL,

    // States the meter only reports; MPI51XDirectory.StatesReadOnlyMpi lists them.
    ReadError,
    /// <summary>
    /// The reported-only group begins at 45 with ReadError, so ReadSuccess is 46 and InternalLveAc
    /// is 51.
    /// </summary>
    ReadSuccess,
    WriteError,
    WriteSuccess,
    PAError,
    InternalLve,
    InternalLveAc
}
