/*
 * Fixed FT01 timing: a 2500 ms reply timeout and a 25 ms gap between frames.
 */
namespace Telbetor.Devices.Products.Communication.Eeprom.Families.FT.FT01
{
    public class FT01CommunicationTimeouts
    {
        public static uint FT01CCalibrationTimeout => 2500;

        public static int FT01InterFrameSeparation => 25;
    }
}
