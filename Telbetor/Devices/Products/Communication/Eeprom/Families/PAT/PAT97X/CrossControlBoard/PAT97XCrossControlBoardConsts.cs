/*
 * Device names that the cross-control board controller matches against the name a device reports.
 */
namespace Telbetor.Devices.Products.Communication.Eeprom.Families.PAT.PAT97X.CrossControlBoard
{
    public static class PAT97XCrossControlBoardConsts
    {
        public static readonly string[] PAT97XCCMeterDeviceNames = { "PAT-9x", "PAT-97", "PAT-98", "PAT-97R", "PAT9x" };
    }
}
