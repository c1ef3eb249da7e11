/*
 * Implicit values 0 to 6; RcdRe3333 at 1 shifts every later value.
 */
namespace Telbetor.Devices.Products.Communication.Eeprom.Families.Mpi.Enums;

public enum RcdReRange
{
  RcdRe5000 = 0,
  RcdRe3333,
  RcdRe1660,
  RcdRe500,
  RcdRe166,
  RcdRe100,
  RcdRe50,
};
