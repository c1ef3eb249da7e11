namespace Telbetor.Devices.Products.Communication.Eeprom.Families.LKD2500.Enums;

/// <summary>
/// IDs continue from TestEnum.BatteryManager at 0x140, one per item from 0x141 to 0x149.
/// </summary>
public enum BatmanInfoEnum : uint
{
    StateOfCharge = 0x141, //321
    StateOfHealth = 0x142, //322
    RemainingCapacity = 0x143, //323
    FullChargeCapacity = 0x144, //324
    Voltage = 0x145, //325
    AvarageCurrent = 0x146, //326
    Temperature = 0x147, //327
    Current = 0x148, //328
    LearnedStatus = 0x149 //329
}
