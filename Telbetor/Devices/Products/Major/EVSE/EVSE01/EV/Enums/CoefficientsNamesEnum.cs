/*
 * Names nine coefficients whose values are index times four, so index 4 gives 16 and index 12
 * gives 48.
 */
namespace Telbetor.Devices.Products.Major.EVSE.EVSE01.EV.Enums;
public enum CoefficientsNamesEnum
{
    COEFF_R_PE_PE = 4 * 4,
    COEFF_R_PE_N = 5 * 4,
    COEFF_R_N_N = 6 * 4,
    COEFF_R_L1_N = 7 * 4,
    COEFF_R_L2_N = 8 * 4,
    COEFF_R_N_L = 9 * 4,
    COEFF_R_L1_L = 10 * 4,
    COEFF_R_L2_L = 11 * 4,
    COEFF_R_L3_L = 12 * 4,
};
