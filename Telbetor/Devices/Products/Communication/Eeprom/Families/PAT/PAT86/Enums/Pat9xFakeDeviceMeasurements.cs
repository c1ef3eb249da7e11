/*
 * Measurement slots numbered implicitly from 0 in declaration order, mostly as VOLTAGE and CURRENT
 * pairs, for example RISO_VOLTAGE 0, RISO_CURRENT 1 and FAKE_MAINS_FREQUENCY 2.
 */
namespace Telbetor.Devices.Products.Communication.Eeprom.Families.PAT.PAT86.Enums;

public enum Pat9xFakeDeviceMeasurements
{
    RISO_VOLTAGE,
    RISO_CURRENT,

    FAKE_MAINS_FREQUENCY,
    FAKE_MAINS_VOLTAGE_LN,
    FAKE_MAINS_VOLTAGE_LPE,
    FAKE_MAINS_VOLTAGE_NPE,

    INIT_TEST_VOLTAGE_ISUB_DISCONNECTED1,
    INIT_TEST_CURRENT_ISUB_DISCONNECTED1,
    INIT_TEST_CURRENT_ISUB_DISCONNECTED2,
    INIT_TEST_CURRENT_ISUB_IL,
    INIT_TEST_CURRENT_ISUB_INTERNAL_47K,

    INIT_TEST_VOLTAGE_RISO_47K,
    INIT_TEST_CURRENT_RISO_47K,

    INIT_TEST_VOLTAGE_RPE,
    INIT_TEST_CURRENT_RPE200mA,

    CHECK_OBJECT_VOLTAGE,
    CHECK_OBJECT_CURRENT,

    RLN_VOLTAGE,
    RLN_CURRENT,

    RPE_VOLTAGE,
    RPE_CURRENT,

    RPE_AUTOZERO_VOLTAGE,
    RPE_AUTOZERO_CURRENT,

    RISO_WELDER_LN_W_VOLTAGE,
    RISO_WELDER_LN_W_CURRENT,

    RISO_WELDER_PE_W_VOLTAGE,
    RISO_WELDER_PE_W_CURRENT,

    ISUB_VOLTAGE,
    ISUB_CURRENT,

    IPE_VOLTAGE,
    IPE_CURRENT,

    IP_VOLTAGE,
    IP_CURRENT,

    IDELTA_VOLTAGE,
    IDELTA_CURRENT,

    IT_VOLTAGE,
    IT_CURRENT,

    POWER_VOLTAGE,
    POWER_CURRENT,

    ICLAMPS_VOLTAGE,
    ICLAMPS_CURRENT,

    WELDU_VOLTAGE,
    WELDU_CURRENT,

    IL_VOLTAGE,
    IL_CURRENT,

    TEST_UDET_VOLATGE,
    LV_HV_MAINS_VOLATGE,
    HV_PRE_VOLATGE,

    IEC_VOLTAGE_GENERAL,
    IEC_CURRENT,

    IEC_VOLTAGE_IEC_U1,
    IEC_VOLTAGE_IEC_U2,
    IEC_VOLTAGE_IEC_U3,
    IEC_VOLTAGE_IEC_U4,
    IEC_VOLTAGE_IEC_CONT_UL,
    IEC_VOLTAGE_IEC_CONT_UN,

    PELV_VOLTAGE,
    PELV_CURRENT,

    RCD_PRCD_VOLTAGE,
    RCD_PRCD_CURRENT,
    RCD_PRCD_TIME_GENERAL,

    RCD_TA_TIME_MUL_0_5,
    RCD_TA_TIME_MUL_1,
    RCD_TA_TIME_MUL_2,
    RCD_TA_TIME_MUL_5,

    PRCD_NPE_VOLTAGE,
    PRCD_LPE_VOLTAGE,

    /// <summary>
    /// PAT_VERSION is 67 and the three members after it are 68 to 70. The numbering is positional,
    /// so inserting or reordering any member shifts every later number.
    /// </summary>
    PAT_VERSION,

    /// <summary>
    /// INIT_TEST_CURRENT_RPE10A sits at 68, apart from the other INIT_TEST members at 6 to 14;
    /// DISCHARGING_TIME_UR_TIME, the last member, is 70.
    /// </summary>
    INIT_TEST_CURRENT_RPE10A,

    DISCHARGING_TIME_UR_UPEAK,
    DISCHARGING_TIME_UR_TIME,
};
