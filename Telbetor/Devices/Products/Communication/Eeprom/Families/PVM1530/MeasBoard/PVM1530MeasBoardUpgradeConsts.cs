/*
 * Fixed measurement-board upgrade values: two waits in seconds and a packet length of 256.
 */
namespace Telbetor.Devices.Products.Communication.Eeprom.Families.PVM1530.MeasBoard;

public static class PVM1530MeasBoardUpgradeConsts
{
    public static int GetTimeToResponseAfterRestartInSeconds => 5;
    public static int GetTimeToWaitOnRestartAfterUpdateInSeconds => 3;
    public static ushort GetUpgradePacketLength => 256;
}
