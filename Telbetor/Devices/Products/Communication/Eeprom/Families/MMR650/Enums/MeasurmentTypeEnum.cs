namespace Telbetor.Devices.Products.Communication.Eeprom.Families.MMR650.Enums;

/// <summary>
/// ID режимов измерения JtagTest
/// </summary>
public enum MeasurmentTypeEnum : byte
{
    /// <summary>
    /// Measurement mode Current
    /// </summary>
    CurrentMeasurment = 1,
    /// <summary>
    /// Measurement mode Voltage
    /// </summary>
    VoltageMeasurment = 2
}
