/*
 * Measures with a control byte, or sets the control first and reads the result later.
 */
namespace Telbetor.Devices.Products.Communication.Eeprom.Families.MRU10x;

public interface IMeasurement
{
  ResultMeasurementUI MeasurementUI(byte control);
  void SetMeasureUI(byte control);
  ResultMeasurementUI GetMeasureUI();
}
