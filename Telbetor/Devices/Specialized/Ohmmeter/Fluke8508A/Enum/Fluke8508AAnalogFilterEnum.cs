/*
 * Analog filter state stored in a byte: 0 is off, 1 is on.
 */
namespace Telbetor.Devices.Specialized.Ohmmeter.Fluke8508A.Enum
{
    public enum Fluke8508AAnalogFilterEnum : byte
    {
        AnalogFilterOff = 0,
        AnalogFilterOn = 1
    }
}
