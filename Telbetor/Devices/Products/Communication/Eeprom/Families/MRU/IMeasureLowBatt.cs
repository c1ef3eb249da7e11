/*
 * One call that returns a low-battery reading as a float.
 */
namespace Telbetor.Devices.Products.Communication.Eeprom.Families.MRU;

public interface IMeasureLowBatt
{
  float MeasureLowBatt();
}
