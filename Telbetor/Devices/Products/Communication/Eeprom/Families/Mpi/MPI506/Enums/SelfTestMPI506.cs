/*
 * Numbers the MPI506 self-test steps 0 to 22 by declaration order, so inserting a member shifts
 * every later value. Most steps get a short display label through Description. SELF_TEST_BATTERY
 * and SELF_TEST_TEMP carry none, so code that reads the attribute must cope with it being absent.
 */
using System.ComponentModel;

namespace Telbetor.Devices.Products.Communication.Eeprom.Families.Mpi.MPI506.Enums;

public enum SelfTestMPI506 : byte
{
    [Description("ЖКИ")]
    SELF_TEST_LCD = 0x00,
    SELF_TEST_BATTERY,
    SELF_TEST_TEMP,

    [Description("Частота")]
    SELF_TEST_U_F,

    [Description("ULN")]
    SELF_TEST_U_L_N,

    [Description("ULPE")]
    SELF_TEST_U_L_PE,

    [Description("UNPE")]
    SELF_TEST_U_N_PE,

    [Description("UПХ LN")]
    SELF_TEST_UP_L_N,

    [Description("UПХ LPE")]
    SELF_TEST_UP_L_PE,

    [Description("UПХ NPE")]
    SELF_TEST_UP_N_PE,

    /// <summary>
    /// This member is 10, the eleventh counted from SELF_TEST_LCD at 0.
    /// </summary>
    [Description("ZLN")]
    SELF_TEST_Z_L_N,

    [Description("ZLPE")]
    SELF_TEST_Z_L_PE,

    [Description("ZNPE")]
    SELF_TEST_Z_N_PE,

    [Description("ZRCD")]
    SELF_TEST_Z_L_PE_RCD,

    [Description("RЗС LPE")]
    SELF_TEST_RCD_RE_L_PE,

    [Description("RЗС NPE")]
    SELF_TEST_RCD_RE_N_PE,

    [Description("I+")]
    SELF_TEST_RCONT_I_PLUS,

    [Description("R+")]
    SELF_TEST_RCONT_R_PLUS,

    [Description("R-")]
    SELF_TEST_RCONT_R_MINUS,

    [Description("ULPE 0.5 mA")]
    SELF_TEST_RISO_V_L_PE,

    [Description("RIso LPE")]
    SELF_TEST_RISO_R_L_PE,

    [Description("RIso NPE")]
    SELF_TEST_RISO_R_N_PE,

    [Description("RIso разомкнут")]
    SELF_TEST_RISO_OPEN_CIRCUIT
}
