namespace Telbetor.Devices.Products.Communication.Eeprom.Families.MZC305;

/// <summary>
/// Sets all relays in the mask on or off with a single call.
/// </summary>
public interface ISetRelays
{
  void SetRelays(MZC305Parameters.RelayMask Mask, bool state);
}
