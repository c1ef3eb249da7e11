namespace Telbetor.Devices.Products.Communication.Eeprom.Families.IRM1.LoRa.Enums;

/// <summary>
/// Frame types of the IRM-1 radio frames; an answer carries the frame type of its request.
/// </summary>
public enum LoRaAnswerType : byte
{
    GetCurrentMemoryMeasure = 0x43,
    GetFastLogMemoryMeasurements = 0x46,
    GetAvailableDevices = 0x48,
    SetMode = 0x4D,
    SetDate = 0x4E,
    SetPairing = 0x50,
    Identification = 0x56,
    SetDisconnected = 0x64,
    GetFastLogNoOfSamples = 0x66,
    SetPairingForgot = 0x70,
    SetConnected = 0x76
}
