/*
 * Bit positions, not masks, 0 to 5, for the secondary relays.
 */
namespace Telbetor.Devices.Products.Communication.Eeprom.Families.MIC2511.ChargerUsbBoard.Enums;

public enum Autoiso2511SecondaryRelaysBitsNb
{
    EARTH = 0,
    L3 = 1,
    L2 = 2,
    L1 = 3,
    N = 4,
    PE = 5
}
