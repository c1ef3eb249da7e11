/*
 * Byte offsets of calibration coefficient pairs. A and B are 4 apart and each channel starts 8
 * after the previous one; for example U_PP_0 uses offsets 16 and 20.
 */
namespace Telbetor.Devices.Products.Communication.Eeprom.Families.EVSE.EVSE100.CrossControlBoard.Enums;

public enum Coefficients
{
    U_DAC_0_A = 0,
    U_DAC_0_B = 4,

    U_CP_0_A = 8,
    U_CP_0_B = 12,

    U_PP_0_A = 16,
    U_PP_0_B = 20,

    U_3F_L1N_0_A = 24,
    U_3F_L1N_0_B = 28,

    U_3F_L2N_0_A = 32,
    U_3F_L2N_0_B = 36,

    U_3F_L3N_0_A = 40,
    U_3F_L3N_0_B = 44,

    U_3F_NPE_0_A = 48,
    U_3F_NPE_0_B = 52
}
