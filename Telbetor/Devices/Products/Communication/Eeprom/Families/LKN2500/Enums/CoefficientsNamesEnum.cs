using Telbetor.Devices.Interfaces;
using Telbetor.Devices.Products.Communication.Eeprom.Families.MIC2511.MeasBoard;
using Telbetor.Devices.Products.Communication.Eeprom.Families.MIC30;

namespace Telbetor.Devices.Products.Communication.Eeprom.Families.LKN2500.Enums;

/// <summary>
/// Список ID коэффициентов для внутренней памяти (диапазоны не изменять!)
/// </summary>
public enum CoefficientsNamesEnum : byte
{
    /// <summary>
    ///   I_MEAS_8_KHZ_x1 (приближенно -> /850.0; /800.0).
    /// </summary>
    COEFF_I_MEAS_8_KHZ_x1_A = 0,
    /// <summary>
    ///   I_MEAS_8_KHZ_x1 (+K).
    /// </summary>
    COEFF_I_MEAS_8_KHZ_x1_B = 4,

    /// <summary>
    ///   I_MEAS_8_KHZ_x10 (приближенно -> /8520).
    /// </summary>
    COEFF_I_MEAS_8_KHZ_x10_A = 8,
    /// <summary>
    ///   I_MEAS_8_KHZ_x10 (+K).
    /// </summary>
    COEFF_I_MEAS_8_KHZ_x10_B = 12,

    /// <summary>
    ///   I_MEAS_8_KHZ_x100 (приближенно -> /83000).
    /// </summary>
    COEFF_I_MEAS_8_KHZ_x100_A = 16,
    /// <summary>
    ///   I_MEAS_8_KHZ_x100 (+K).
    /// </summary>
    COEFF_I_MEAS_8_KHZ_x100_B = 20,

    /// <summary>
    ///   I_MEAS_8_KHZ_x1000 (приближенно -> /800000).
    /// </summary>
    COEFF_I_MEAS_8_KHZ_x1000_A = 24,
    /// <summary>
    ///   I_MEAS_8_KHZ_x1000 (+K).
    /// </summary>
    COEFF_I_MEAS_8_KHZ_x1000_B = 28,
    
    /// <summary>
    ///   I_MEAS_32_KHZ_x1 (приближенно -> /4543.219318406642).
    /// </summary>
    COEFF_I_MEAS_32_KHZ_x1_A = 32,
    /// <summary>
    ///   I_MEAS_32_KHZ_x1 (+K).
    /// </summary>
    COEFF_I_MEAS_32_KHZ_x1_B = 36,

    /// <summary>
    ///   I_MEAS_32_KHZ_x10 (приближенно -> /43320).
    /// </summary>
    COEFF_I_MEAS_32_KHZ_x10_A = 40,
    /// <summary>
    ///   I_MEAS_32_KHZ_x10 (+K).
    /// </summary>
    COEFF_I_MEAS_32_KHZ_x10_B = 44,

    /// <summary>
    ///   I_MEAS_32_KHZ_x100 (приближенно -> /420000). 
    /// </summary>
    COEFF_I_MEAS_32_KHZ_x100_A = 48,
    /// <summary>
    ///   I_MEAS_32_KHZ_x100 (+K).
    /// </summary>
    COEFF_I_MEAS_32_KHZ_x100_B = 52,

    /// <summary>
    ///   I_MEAS_32_KHZ_x1000 (приближенно -> /3800000).
    /// </summary>
    COEFF_I_MEAS_32_KHZ_x1000_A = 56,
    /// <summary>
    ///   I_MEAS_32_KHZ_x1000 (+K).
    /// </summary>
    COEFF_I_MEAS_32_KHZ_x1000_B = 60,

    /// <summary>
    /// Коэффициенты для записи Sipm = A/V в диапазоне [5 10] V (приближенно -> /33100.0).
    /// </summary>
    COEFF_U_5_10_A = 64,
    /// <summary>
    ///   Коэффициенты для записи Inc в диапазоне [5 10] V (+K).
    /// </summary>
    COEFF_U_5_10_B = 68,
    
    /// <summary>
    /// Коэффициенты для записи Sipm = A/V в диапазоне [10 100] V (приближенно -> /330000.0).
    /// </summary>
    COEFF_U_10_100_A = 72,
    /// <summary>
    ///   Коэффициенты для записи Inc в диапазоне [10 100] V (+K)..
    /// </summary>
    COEFF_U_10_100_B = 76,
    
    /// <summary>
    /// Коэффициенты для записи Sipm = A/V в диапазоне [100 300] V (приближенно -> /990000.0).
    /// </summary>
    COEFF_U_100_300_A = 80,
    /// <summary>
    ///   Коэффициенты для записи Inc в диапазоне [100 300] V (+K).
    /// </summary>
    COEFF_U_100_300_B = 84
}
