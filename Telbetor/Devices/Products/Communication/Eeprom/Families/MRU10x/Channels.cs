/*
 * Two converter channel bytes: 3 for the low-battery reading and 2 for the knob.
 */
namespace Telbetor.Devices.Products.Communication.Eeprom.Families.MRU10x;

public enum Channels : byte
{
  CHANNEL_LOWBAT      = 0x03,
  CHANNEL_KNOB        = 0x02,
}
