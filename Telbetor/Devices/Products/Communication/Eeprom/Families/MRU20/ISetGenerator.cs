/*
 * Selects one generator mode from MRU20Parameters.Generator.
 */
namespace Telbetor.Devices.Products.Communication.Eeprom.Families.MRU20;

public interface ISetGenerator
{
  void SetGenerator(MRU20Parameters.Generator Generator);
}
