namespace Telbetor.Devices.Products.Communication.Eeprom.Families.MRU10x;

/// <summary>
/// Sets the relay configuration with one Relays value.
/// </summary>
public interface ISetRelays
{
  void SetRelays(Relays relay);
}
