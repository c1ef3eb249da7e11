namespace Telbetor.Devices.Products.Communication.Eeprom.Families.MRU;

/// <summary>
/// Switches the relay chosen by the decoder on or off.
/// </summary>
public interface ISetRelay
{
  void SetRelay(CalibrationRelayDecoder calibrationRelayDecoder, bool state);
}
