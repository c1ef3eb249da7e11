/*
 * One call that returns a charge reading as a float.
 */
namespace Telbetor.Devices.Products.Communication.Eeprom.Families.MRU;

public interface IMeasureCharge
{
  float MeasureCharge();
}
