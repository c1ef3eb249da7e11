/*
 * Same first five ordinals as MPI502's RcdCurrentRange, plus Current1A at 5.
 */
namespace Telbetor.Devices.Products.Communication.Eeprom.Families.MPI505;

public enum RcdCurrentRange
{
  Current001A,
  Current003A,
  Current01A,
  Current03A,
  Current05A,
  Current1A,
}
