namespace Telbetor.Devices.Products.Communication.Eeprom.Families.MZC310S;

/// <summary>
/// Returns a string from Sum with no arguments.
/// </summary>
public interface ISoftwareInformation
{
  string Sum();
}
