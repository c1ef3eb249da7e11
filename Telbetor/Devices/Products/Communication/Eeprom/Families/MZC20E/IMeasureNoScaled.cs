using Telbetor.Devices.Products.Communication.Eeprom.Families.MZC20E.Enums;

namespace Telbetor.Devices.Products.Communication.Eeprom.Families.MZC20E;

/// <summary>
/// Returns the unscaled float for the chosen range.
/// </summary>
public interface IMeasureNoScaled
{
  float MeasureNoScaled(RangeEnum range);
}
