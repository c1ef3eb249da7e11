/*
 * Relay settings as byte values 2 to 7; 0 and 1 are unnamed.
 */
namespace Telbetor.Devices.Products.Communication.Eeprom.Families.MRU10x;

public enum Relays : byte
{
  MRU_Ust2p = 2,
  MRU_Ust3p = 3,
  MRU_Ust4p = 4,
  MRU_UstRS = 5,
  MRU_UstRH = 6,
  MRU_UstRE = 7,
}
