/*
 * Test IDs. BatmanInfoEnum items follow the battery manager ID, one higher each.
 */
namespace Telbetor.Devices.Products.Communication.Eeprom.Families.LKD2500.Enums;

public enum TestEnum : uint
{
    BatteryManager = 0x140, //320
    TemperatureSensor = 0x1a0 //416
}
