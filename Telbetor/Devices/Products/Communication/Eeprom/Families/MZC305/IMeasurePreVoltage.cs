namespace Telbetor.Devices.Products.Communication.Eeprom.Families.MZC305;

public interface IMeasurePreVoltage
{
  /// <summary>
  /// Zwraca ADC pomiaru pre voltage: cały zakres 0..65535.
  /// </summary>
  /// <returns>Wartość 0..65535</returns>
  int MeasurePreVoltage(MZC305Parameters.PreVoltageMeasureChannel measureChannel);
}
