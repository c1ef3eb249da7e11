/*
 * The high nibble selects the group: 8 kHz, 32 kHz, power, radio, antenna angle and depth offset,
 * from 0x1_ to 0x6_. The low nibble runs from 0 to 8 with three entries per axis in X, Y, Z order.
 * An address is therefore base + 3 × axis + index − 1; for example, 8 kHz Y2 is 0x10 + 3 + 1 =
 * 0x14. Low nibbles 9 to F are unused.
 */
namespace Telbetor.Devices.Products.Communication.Eeprom.Families.LKD2500.Enums;

public enum CoefficientsAddressesEnum : byte
{
    COEF_GAIN_8K_X1 = 0x10,
    COEF_GAIN_8K_X2 = 0x11,
    COEF_GAIN_8K_X3 = 0x12,
    COEF_GAIN_8K_Y1 = 0x13,
    COEF_GAIN_8K_Y2 = 0x14,
    COEF_GAIN_8K_Y3 = 0x15,
    COEF_GAIN_8K_Z1 = 0x16,
    COEF_GAIN_8K_Z2 = 0x17,
    COEF_GAIN_8K_Z3 = 0x18,

    /// <summary>
    /// Same nine-slot layout, 0x10 higher per group.
    /// </summary>
    COEF_GAIN_32K_X1 = 0x20,
    COEF_GAIN_32K_X2 = 0x21,
    COEF_GAIN_32K_X3 = 0x22,
    COEF_GAIN_32K_Y1 = 0x23,
    COEF_GAIN_32K_Y2 = 0x24,
    COEF_GAIN_32K_Y3 = 0x25,
    COEF_GAIN_32K_Z1 = 0x26,
    COEF_GAIN_32K_Z2 = 0x27,
    COEF_GAIN_32K_Z3 = 0x28,

    COEF_GAIN_POWER_X1 = 0x30,
    COEF_GAIN_POWER_X2 = 0x31,
    COEF_GAIN_POWER_X3 = 0x32,
    COEF_GAIN_POWER_Y1 = 0x33,
    COEF_GAIN_POWER_Y2 = 0x34,
    COEF_GAIN_POWER_Y3 = 0x35,
    COEF_GAIN_POWER_Z1 = 0x36,
    COEF_GAIN_POWER_Z2 = 0x37,
    COEF_GAIN_POWER_Z3 = 0x38,

    COEF_GAIN_RADIO_X1 = 0x40,
    COEF_GAIN_RADIO_X2 = 0x41,
    COEF_GAIN_RADIO_X3 = 0x42,
    COEF_GAIN_RADIO_Y1 = 0x43,
    COEF_GAIN_RADIO_Y2 = 0x44,
    COEF_GAIN_RADIO_Y3 = 0x45,
    COEF_GAIN_RADIO_Z1 = 0x46,
    COEF_GAIN_RADIO_Z2 = 0x47,
    COEF_GAIN_RADIO_Z3 = 0x48,

    /// <summary>
    /// Here the digit is the antenna number, in the same axis-major layout, so ANT2 on Y is 0x50 +
    /// 3 + 1 = 0x54.
    /// </summary>
    COEF_ANT1_DEGREE_X = 0x50,
    COEF_ANT2_DEGREE_X = 0x51,
    COEF_ANT3_DEGREE_X = 0x52,
    COEF_ANT1_DEGREE_Y = 0x53,
    COEF_ANT2_DEGREE_Y = 0x54,
    COEF_ANT3_DEGREE_Y = 0x55,
    COEF_ANT1_DEGREE_Z = 0x56,
    COEF_ANT2_DEGREE_Z = 0x57,
    COEF_ANT3_DEGREE_Z = 0x58,

    COEF_DEPTH_OFFSET_X1 = 0x60,
    COEF_DEPTH_OFFSET_X2 = 0x61,
    COEF_DEPTH_OFFSET_X3 = 0x62,
    COEF_DEPTH_OFFSET_Y1 = 0x63,
    COEF_DEPTH_OFFSET_Y2 = 0x64,
    COEF_DEPTH_OFFSET_Y3 = 0x65,
    COEF_DEPTH_OFFSET_Z1 = 0x66,
    COEF_DEPTH_OFFSET_Z2 = 0x67,
    COEF_DEPTH_OFFSET_Z3 = 0x68
}
