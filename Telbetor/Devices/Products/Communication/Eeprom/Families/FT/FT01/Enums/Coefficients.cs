/*
 * A and B offsets are 4 apart and channels start 8 apart, from U at 0/4 to phase current at 32/36.
 */
namespace Telbetor.Devices.Products.Communication.Eeprom.Families.FT.FT01.Enums;

public enum Coefficients
{
    U_0_A = 0,
    U_0_B = 4,

    AUX_I_PRIMARY_0_A = 8,
    AUX_I_PRIMARY_0_B = 12,

    AUX_U_MAINS_0_A = 16,
    AUX_U_MAINS_0_B = 20,

    I_0_A = 24,
    I_0_B = 28,

    CURR_PHASE_0_A = 32,
    CURR_PHASE_0_B = 36
}
