using Telbetor.Devices.Products.Communication.Eeprom.Families.MZC20E.Enums;

namespace Telbetor.Devices.Products.Communication.Eeprom.Families.MZC20E
{
  /// <summary>
  /// Returns the scaled float reading for the chosen range.
  /// </summary>
  public interface IMeasureScaled
  {
    float MeasureScaled(RangeEnum range);
  }
}
