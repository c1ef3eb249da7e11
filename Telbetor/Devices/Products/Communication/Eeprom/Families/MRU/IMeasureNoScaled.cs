using Telbetor.Devices.Products.Communication.Eeprom.Families.MRU.Enums;

namespace Telbetor.Devices.Products.Communication.Eeprom.Families.MRU;

public interface IMeasureNoScaled
{
  /// <summary>
  /// The value comes back through the out parameter rather than as the return value, measured on
  /// the decoded range with the chosen integration.
  /// </summary>
  void MeasureNoScaled(CalibrationRangeDecoder calibrationRangeDecoder, IntegrationTypeEnum integrationType, out float measuredValue);
}
