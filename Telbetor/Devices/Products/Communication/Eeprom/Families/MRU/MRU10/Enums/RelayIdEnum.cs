/*
 * Three relay identifiers with byte values 0, 1 and 2.
 */
namespace Telbetor.Devices.Products.Communication.Eeprom.Families.MRU.MRU10.Enums
{
  public enum RelayIdEnum : byte
  {
    REL_K300 = 0,
    REL_K301 = 1,
    REL_K302 = 2,
  }
}
