/*
 * Stores a display resolution enum value as the base decoder's byte Index, keeping the enum's
 * numeric value unchanged.
 */
using Telbetor.Devices.Specialized.Ohmmeter.Fluke8508A.Enum;

namespace Telbetor.Devices.Specialized.Ohmmeter.Fluke8508A
{
    public class Fluke8508ADisplayResolutionDecoder: OhmmeterDisplayResolutionDecoder
    {
        public Fluke8508ADisplayResolutionDecoder ( Fluke8508ADisplayResolutionEnum displayResolutionEnum )
        {
            Index = (byte) displayResolutionEnum;
        }
    }
}
