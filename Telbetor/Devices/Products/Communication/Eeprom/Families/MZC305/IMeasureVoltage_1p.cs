namespace Telbetor.Devices.Products.Communication.Eeprom.Families.MZC305;

/// <summary>
/// Measures voltage on one single-ended channel and returns an int.
/// </summary>
public interface IMeasureVoltage_1p
{
  int MeasureVoltage_1p(MZC305Parameters.VoltageMeasure_1pChannel MeasureChannel);
}
