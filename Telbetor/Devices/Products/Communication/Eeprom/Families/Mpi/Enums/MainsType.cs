/*
 * Mains system types with explicit values 1 to 3; no member is 0.
 */
namespace Telbetor.Devices.Products.Communication.Eeprom.Families.Mpi.Enums;

public enum MainsType
{
  IT = 0x01,
  TN = 0x02,
  TT = 0x03
}
