/*
 * Switches the relay selected by MRU20Parameters.Relay.
 */
namespace Telbetor.Devices.Products.Communication.Eeprom.Families.MRU20;

public interface ISetRelays
{
  void SetRelays(MRU20Parameters.Relay relay);
}
