/*
 * Relay identifiers as byte values 0 to 5.
 */
namespace Telbetor.Devices.Products.Communication.Eeprom.Families.MRU.MRU30.Enums;

public enum RelayIdEnum : byte
{
  //REL_PK          =Relay PC-test
  REL_PK_H        = 0,
  REL_PK_S        = 1,
  REL_PK_AC       = 2,
  REL_PK_GND      = 3,
  REL_PK_RCONT    = 4,
  REL_PK_CEGI     = 5,
}
