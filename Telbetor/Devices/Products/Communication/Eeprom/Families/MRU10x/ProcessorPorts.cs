/*
 * Port codes whose values do not follow the names: XE0 is 2 and XE1 is 1.
 */
namespace Telbetor.Devices.Products.Communication.Eeprom.Families.MRU10x;

public enum ProcessorPorts
{
  XE0   = 2,
  XE1   = 1,
  XE2   = 3,
}
