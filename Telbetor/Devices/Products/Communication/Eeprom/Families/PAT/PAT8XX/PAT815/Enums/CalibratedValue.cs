/*
 * Channel codes mostly step by 4, which leaves the low two bits clear, with voltages below 0x80
 * and currents from 0x80. U_Flash_LO_U_G2I_G1I_A1 (0x25), I_10A to I_25A (0xA5 to 0xA7) and
 * RCD_IEC (0xC1) use those low bits, and the RCD and flash codes lie from 0xC0 up.
 */
namespace Telbetor.Devices.Products.Communication.Eeprom.Families.PAT.PAT8XX.PAT815.Enums;

public enum CalibratedValue
{
    U_LN = 0x04,
    U_LPE = 0x08,
    U_NPE = 0x0C,
    U_LNPIG = 0x10,
    U_LPEPIG = 0x14,
    U_NPEPIG = 0x18,

    U_G2U_G1U = 0x1C,
    U_G2U_PE_PIG = 0x20,
    U_G2I_G1I = 0x24,
    U_Flash_LO_U_G2I_G1I_A1 = 0x25,
    U_PE_IEC_PE_PIG = 0x28,

    U_L_IEC_N_IEC = 0x2C, // Хоть битовое значение есть но нигде не использкется

    U_Flash_HI = 0x30, // Хоть битовое значение есть но нигде не использкется

    U_ISO = 0x34,

    I_ISO = 0x80,
    I_PE = 0x84,
    I_PE_reserve = 0x88,
    I_Delta = 0x8C,
    I_SUB = 0x90,
    I_T = 0x94,
    I_200mA = 0x98,
    I_Clamp_LO = 0x9C,
    I_Clamp_HI = 0xA0,

    I_2_5A = 0xA4,
    I_10A = 0xA5,
    I_16A = 0xA6,
    I_25A = 0xA7,

    RCD = 0xC0,
    RCD_IEC = 0xc1,
    RCD_RPE = 0xC4,

    FLASH_Gen3kV_Ihv2 = 0xD0
}
