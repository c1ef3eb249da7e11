/*
 * One measurement call that returns an int.
 */
namespace Telbetor.Devices.Products.Communication.Eeprom.Families.MZC305;

public interface IMeasZUP
{
  int Meas_Z_UP();
}
