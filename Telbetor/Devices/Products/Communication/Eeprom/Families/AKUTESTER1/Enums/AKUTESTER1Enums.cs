namespace Telbetor.Devices.Products.Communication.Eeprom.Families.AKUTESTER1.Enums
{
    /// <summary>
    /// Work modes of the battery tester, sent as one byte.
    /// </summary>
    public enum Mode : byte
    {
        Off = 0,
        Charge = 1,
        Discharge = 2
    }

    /// <summary>
    /// Measurement channels, sent as one byte.
    /// </summary>
    public enum MeasureChannel : byte
    {
        Voltage = 0,
        Current = 1
    }

    /// <summary>
    /// Calibration coefficients (float, gain A and offset B) and their memory addresses.
    /// </summary>
    public enum CoefficientsNames : ushort
    {
        COEF_MEAS_U_A = 0x10,
        COEF_MEAS_U_B = 0x14,
        COEF_MEAS_I_A = 0x18,
        COEF_MEAS_I_B = 0x1C,
        COEF_DAC_U_A = 0x20,
        COEF_DAC_U_B = 0x24,
        COEF_DAC_I_A = 0x28,
        COEF_DAC_I_B = 0x2C
    }
}
