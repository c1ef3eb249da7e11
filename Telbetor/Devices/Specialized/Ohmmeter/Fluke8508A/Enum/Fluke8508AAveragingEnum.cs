/*
 * Averaging choices as consecutive byte values, OFF at 0 through BLOC_N at 4.
 */
namespace Telbetor.Devices.Specialized.Ohmmeter.Fluke8508A.Enum
{
    public enum Fluke8508AAveragingEnum : byte
    {
        OFF = 0,
        AV4 = 1,
        AV16 = 2,
        AV64 = 3,
        BLOC_N = 4,
    }
}
