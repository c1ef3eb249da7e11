namespace Telbetor.Devices.Products.Communication.Eeprom.Families.MZC305;

/// <summary>
/// Measures voltage on one of two channels and returns an int.
/// </summary>
public interface IMeasureVoltage_2p
{
  int MeasureVoltage_2p(MZC305Parameters.VoltageMeasure_2pChannel measureChannel);
}
