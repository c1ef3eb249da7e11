/*
 * Generator frequencies as bytes; Freq_Off is 0, and each other value equals the number in its
 * name.
 */
namespace Telbetor.Devices.Products.Communication.Eeprom.Families.MRU.Enums;

public enum FrequencyEnum : byte
{
  Freq_Off  = 0,
  Freq_125Hz= 125,
  Freq_150Hz= 150,
}
