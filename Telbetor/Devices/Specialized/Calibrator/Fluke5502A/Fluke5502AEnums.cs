/*
 * Lists the output terminals and wave shapes that SetHarmonic in ICalibratorFunctionality takes.
 */
namespace Telbetor.Devices.Specialized.Calibrator.Fluke5502A
{
    public enum Fluke5502AHarmonicOutputTerminal
    {
        PRI = 0,
        SEC = 1,
    }

    public enum Fluke5502AHarmonicWaveTypeEnum
    {
        SINE = 0,
        TRI = 1,
        SQUARE = 2,
        TRUNCS = 3,
        NONE = 4,
    }
}
