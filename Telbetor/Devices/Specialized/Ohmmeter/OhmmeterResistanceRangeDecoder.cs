/*
 * Base for resistance range choices; GetTableResistance sends its byte Index.
 */
namespace Telbetor.Devices.Specialized.Ohmmeter
{
    public abstract class OhmmeterResistanceRangeDecoder
    {
        public byte Index { get; protected set; }

    }
}
