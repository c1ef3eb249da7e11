/*
 * Register addresses: each counter's mirror follows it 2 higher, and the serial number is at 0xF0.
 */
namespace Telbetor.Devices.Products.Communication.Eeprom.Families.MZC310S;

public enum CounterRegisterAddress : ushort
{
  Counter2CAddress = 0x100,
  Counter2CMirrorAddress = 0x102,

  Counter4CAddress = 0x104,
  Counter4CMirrorAddress = 0x106,

  SerialNumber = 0xF0
}
