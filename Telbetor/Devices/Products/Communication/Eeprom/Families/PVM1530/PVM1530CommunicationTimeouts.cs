/*
 * Constant timeout, inter-frame separation and EEPROM-write values for the PVM1530 measurement
 * board; each getter returns the same literal on every read, and only the update inter-frame
 * separation is an int.
 */
namespace Telbetor.Devices.Products.Communication.Eeprom.Families.PVM1530;

public static class PVM1530CommunicationTimeouts
{
    public static uint PVM1530MeasBoardCommunicationTimeout => 200u;
    public static uint PVM1530MeasBoardCalibrationTimeout => 1000u;
    public static uint PVM1530MeasBoardUpgradeTimeout => 2500u;
    public static uint PVM1530MeasBoardFactoryTestTimeout => 2000u;
    public static int PVM1530MeasBoardUpdateInterFrameSeparation => 50;
    public static uint PVM1530MeasBoardWriteEepromTotalTimeoutConstant => 500u;
}
