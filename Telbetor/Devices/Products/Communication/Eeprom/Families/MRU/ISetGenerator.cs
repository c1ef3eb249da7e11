using Telbetor.Devices.Products.Communication.Eeprom.Families.MRU.Enums;

namespace Telbetor.Devices.Products.Communication.Eeprom.Families.MRU;

/// <summary>
/// Sets the generator frequency and voltage together in one call.
/// </summary>
public interface ISetGenerator
{
  void SetGenerator(FrequencyEnum frequency, VoltageEnum voltage);
}
