/*
 * Measures on one Rpe range and returns two readings, r and u.
 */
namespace Telbetor.Devices.Products.Communication.Eeprom.Families.MZC305;

public interface IMeasRpe
{
  void MeasRpe(MZC305Parameters.RpeRange range, out float r, out float u);
}
