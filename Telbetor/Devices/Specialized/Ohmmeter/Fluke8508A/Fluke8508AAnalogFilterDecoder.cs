/*
 * Turns an analog filter enum value into the byte Index held by the base decoder, keeping the
 * enum's numeric value.
 */
using Telbetor.Devices.Specialized.Ohmmeter.Fluke8508A.Enum;

namespace Telbetor.Devices.Specialized.Ohmmeter.Fluke8508A
{
    public class Fluke8508AAnalogFilterDecoder : OhmmeterAnalogFilterDecoder
    {
        public Fluke8508AAnalogFilterDecoder ( Fluke8508AAnalogFilterEnum analogFilterEnum )
        {
            Index = ( byte ) analogFilterEnum;
        }
    }
}
