/*
 * Register command codes for a smart battery. The entries from 0x00 to 0x23 match the standard
 * Smart Battery Data command set, and further codes follow after that.
 */
namespace Telbetor.Devices.Products.Communication.Eeprom.Families.MIC2511.ChargerUsbBoard.Enums;

public enum SmartBatteryRegisters
{
    ManufacturerAccess = 0x00,
    RemainingCapacityAlarm = 0x01,
    RemainingTimeAlarm = 0x02,
    BatteryMode = 0x03,
    AtRate = 0x04,
    AtRateTimeToFull = 0x05,
    AtRateTimeToEmpty = 0x06,
    AtRateOK = 0x07,
    Temperature = 0x08,
    Voltage = 0x09,
    Current = 0x0A,
    AverageCurrent = 0x0B,
    MaxError = 0x0C,
    RelativeStateOfCharge = 0x0D,
    AbsoluteStateOfCharge = 0x0E,
    RemainingCapacity = 0x0F,
    FullChargeCapacity = 0x10,
    RunTimeToEmpty = 0x11,
    AverageTimeToEmpty = 0x12,
    AverageTimeToFull = 0x13,
    ChargingCurrent = 0x14,
    ChargingVoltage = 0x15,
    BatteryStatus = 0x16,
    CycleCount = 0x17,
    DesignCapacity = 0x18,
    DesignVoltage = 0x19,
    SpecificationInfo = 0x1A,
    ManufactureDate = 0x1B,
    SerialNumber = 0x1C,
    /// <summary>
    /// Codes 0x1D to 0x1F have no entry.
    /// </summary>
    ManufacturerName = 0x20,
    DeviceName = 0x21,
    DeviceChemistry = 0x22,
    ManufacturerData = 0x23,
    Authenticate = 0x2F,
    /// <summary>
    /// Cell voltages are numbered backwards: CellVoltage4 is 0x3C and CellVoltage1 is 0x3F.
    /// </summary>
    CellVoltage4 = 0x3C,
    CellVoltage3 = 0x3D,
    CellVoltage2 = 0x3E,
    CellVoltage1 = 0x3F,
    TemperatureExternalNtc = 0x80,
    VoltageUbat = 0x81
}
