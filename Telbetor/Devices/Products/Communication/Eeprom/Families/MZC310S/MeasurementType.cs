namespace Telbetor.Devices.Products.Communication.Eeprom.Families.MZC310S;

/// <summary>
/// Two cable measurement types: Cable2 is 0 and Cable4 is 1.
/// </summary>
public enum MeasurementType
{
  Cable2 = 0,
  Cable4 = 1
}
