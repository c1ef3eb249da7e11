/*
 * Generator voltages as bytes, each value equal to the number in its name.
 */
namespace Telbetor.Devices.Products.Communication.Eeprom.Families.MRU.Enums
{
  public enum VoltageEnum : byte
  {
    Volt_5V = 5,
    Volt_10V = 10,
    Volt_25V = 25,
    Volt_50V = 50,
  }
}
