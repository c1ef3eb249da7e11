/*
 * Channel codes grouped by high nibble. Every U_ and WELDER_ code lies below 0x80 and every I_
 * code, from 0x89 to 0xC7, has bit 7 set, so bit 7 alone separates current codes from the rest.
 */
namespace Telbetor.Devices.Products.Communication.Eeprom.Families.PAT.PAT8XX.PAT805.Enums;

public enum CalibratedValue
{
    U_LN = 0x01,
    U_LPE = 0x02,
    U_NPE = 0x03,

    U_LNPIG = 0x04,
    U_NPEPIG = 0x05,
    U_LPEPIG = 0x06,
    U_U2_PEPIG = 0x07,

    U_U1_U2 = 0x11,
    U_I1_U2 = 0x12,
    U_I1_I2 = 0x13,
    U_I1_PE_IEC = 0x14,
    U_I1_U1 = 0x15,
    U_L_N_IEC = 0x16,
    U_L_PE_IEC = 0x17,
    U_N_PE_IEC = 0x18,
    U_6mA = 0x19,

    U_ISO = 0x21,

    WELDER_RMS = 0x41,
    U_PEAK_Norm_Plus = 0x42,
    U_PEAK_Norm_Minus = 0x43,
    U_PEAK_Fast_Plus = 0x44,
    U_PEAK_Fast_Minus = 0x45,

    I_ISO = 0x89,

    I_I10A = 0x91,
    I_I16A = 0x92,
    I_I25A = 0x93,

    I_I6mA = 0xA1,
    I_I200mA = 0xA2,

    I_L = 0xC0,
    I_T = 0xC1,
    I_D = 0xC2,
    I_PE = 0xC4,
    I_SUB = 0xC7,
}
