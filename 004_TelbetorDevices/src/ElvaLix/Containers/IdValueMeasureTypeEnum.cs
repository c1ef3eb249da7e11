namespace Telbetor.Devices.ElvaLix.Containers;

/// <summary>
/// Values are explicit codes from 0 to 37; new measure types must take unused numbers so existing
/// codes keep their meaning.
/// </summary>
public enum IdValueMeasureTypeEnum
{
    /// <summary>
    /// Keep existing numbers unchanged when adding members.
    /// </summary>
    RISO = 0,
    EPA = 1,
    RAMPTEST = 2,
    PREMEASURE = 3,
    RX = 4,
    PRE_RCONT = 5,
    RCONT_MINUS = 6,
    RCONT_PLUS = 7,
    PRE_AUTOZERO = 8,
    AUTOZERO_RX = 9,
    AUTOZERO_RCONT_MINUS = 10,
    AUTOZERO_RCONT_PLUS = 11,
    CP = 12,
    PP = 13,
    PRE_IU_CURVE = 14,
    IU_CURVE = 15,
    ISC = 16,
    RISO_PV_MINUS = 17,
    RISO_PV_PLUS = 18,
    I_CLAMP = 19,
    I_CLAMP_AUTOZERO = 20,
    POWER_REAL = 21,
    PRE_DIODE_TEST = 22,
    DIODE_TEST_FORWARD_PLUS = 23,
    DIODE_TEST_FORWARD_MINUS = 24,
    SPD = 25,
    PRE_IRRADIANCE = 26,
    FAST_LOG = 27,
    DIODE_TEST_REVERSE_PLUS = 28,
    DIODE_TEST_REVERSE_MINUS = 29,
    RISO_PV_COMP = 30,
    PRE_RISO_PV = 31,
    RISO_PV_COMP_GFI = 32,
    PRE_FLASHTEST = 33,
    FLASHTEST_FAST = 34,
    FLASHTEST_RAMP = 35,
    EMC_PV = 36,
    EMC_ISC = 37,
}
