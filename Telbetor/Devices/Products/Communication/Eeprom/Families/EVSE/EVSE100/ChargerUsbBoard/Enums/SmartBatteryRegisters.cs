/*
 * Register addresses, mostly even and two apart, which fits two-byte values. The gaps at
 * 0x14–0x16, 0x20–0x22 and 0x34–0x3A are unassigned. The last two members, 0x80 and 0x81, are only
 * one apart.
 */
namespace Telbetor.Devices.Products.Communication.Eeprom.Families.EVSE.EVSE100.ChargerUsbBoard.Enums;

public enum SmartBatteryRegisters
{
    Control = 0x00,
    StateOfCharge = 0x02,
    RemainingCapacity = 0x04,
    FullChargeCapacity = 0x06,
    Voltage = 0x08,
    AverageCurrent = 0x0A,
    Temperature = 0x0C,
    Flags = 0x0E,
    Current = 0x10,
    FlagsB = 0x12,
    AverageTimeToEmpty = 0x18,
    AverageTimeToFull = 0x1A,
    PassedCharge = 0x1C,
    DoD0Time = 0x1E,
    AvailableEnergy = 0x24,
    AveragePower = 0x26,
    SerialNumber = 0x28,
    InternalTemperature = 0x2A,
    CycleCount = 0x2C,
    StateOfHealth = 0x2E,
    ChargeVoltage = 0x30,
    ChargeCurrent = 0x32,
    DesignCapacity = 0x3C,
    TemperatureExternalNtc = 0x80,
    VoltageUbat = 0x81
}
