/*
 * Current coefficients take 0 to 7, with four gains each for 8 kHz (0–3) and 32 kHz (4–7). The
 * explicit 0x08 equals what implicit numbering would give next, so the voltage entries take 8 to
 * 10.
 */
namespace Telbetor.Devices.Products.Communication.Eeprom.Families.LKN2500.Enums;

public enum CoefficientsAddressesEnum : byte
{
    // ReSharper disable once InconsistentNaming
    COEFF_I_MEAS_8_KHZ_x1,
    COEFF_I_MEAS_8_KHZ_x10,
    COEFF_I_MEAS_8_KHZ_x100,
    COEFF_I_MEAS_8_KHZ_x1000,

    COEFF_I_MEAS_32_KHZ_x1,
    COEFF_I_MEAS_32_KHZ_x10,
    COEFF_I_MEAS_32_KHZ_x100,
    COEFF_I_MEAS_32_KHZ_x1000,

    COEFF_U_5_10 = 0x08,
    COEFF_U_10_100,
    COEFF_U_100_300
}
