/*
 * Stores a resistance range enum value, passed in as currentRangeEnum, as the base decoder's byte
 * Index, keeping its numeric value.
 */
using Telbetor.Devices.Specialized.Ohmmeter.Fluke8508A.Enum;

namespace Telbetor.Devices.Specialized.Ohmmeter.Fluke8508A
{
    public class Fluke8508AOhmmeterResistanceRangeDecoder : OhmmeterResistanceRangeDecoder
    {
        public Fluke8508AOhmmeterResistanceRangeDecoder ( Fluke8508AResistanceRangeEnum currentRangeEnum )
        {
            Index = (byte)currentRangeEnum;
        }
    }
}
