using Telbetor.Devices.Products.Communication.Eeprom.Families.MRU.Enums;

namespace Telbetor.Devices.Products.Communication.Eeprom.Families.MRU;

public interface IMeasureScaled
{
  /// <summary>
  /// Same shape as MeasureNoScaled: it takes a decoded range and an integration type, and writes
  /// the result to measuredValue.
  /// </summary>
  void MeasureScaled(CalibrationRangeDecoder calibrationRangeDecoder, IntegrationTypeEnum integrationType, out float measuredValue);
}
