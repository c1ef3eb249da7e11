/*
 * Selects the negative (0) or positive (1) primary relay.
 */
namespace Telbetor.Devices.Products.Communication.Eeprom.Families.MIC2511.ChargerUsbBoard.Enums;

public enum Autoiso2511PrimaryRelays
{
    ISO_NEGATIVE = 0,
    ISO_POSITIVE = 1
}
