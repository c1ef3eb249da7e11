/*
 * Each member's byte value equals its digit count, e.g. Digits6 is 6.
 */
namespace Telbetor.Devices.Specialized.Ohmmeter.Fluke8508A.Enum
{
    public enum Fluke8508ADisplayResolutionEnum : byte
    {
        Digits5 = 5, Digits6 = 6, Digits7 = 7, Digits8 = 8
    }
}
