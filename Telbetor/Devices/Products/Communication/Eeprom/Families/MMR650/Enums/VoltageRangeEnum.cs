/*
 * Three voltage ranges as byte codes; RANGE_600V is 0, and the other two follow implicitly as 1
 * and 2.
 */
namespace Telbetor.Devices.Products.Communication.Eeprom.Families.MMR650.Enums
{
  public enum VoltageRangeEnum : byte
  {
    RANGE_600V=0,
    RANGE_30V,
    RANGE_0_2V,
  }
}
