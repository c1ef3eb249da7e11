/*
 * Gain settings as ushort codes 0 through 10, rising in the same order as the gains in the names.
 */
namespace Telbetor.Devices.Products.Communication.Eeprom.Families.MMR650.Enums
{
  public enum VoltageGainEnum : ushort
  {
    GAIN_0_125 = 0,
    GAIN_0_25 = 1,
    GAIN_0_5 = 2,
    GAIN_1 = 3,
    GAIN_2 = 4,
    GAIN_4 = 5,
    GAIN_8 = 6,
    GAIN_16 = 7,
    GAIN_32 = 8,
    GAIN_64 = 9,
    GAIN_128 = 10,
  }
}
