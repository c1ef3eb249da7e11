/*
 * Base for display resolution choices; GetTableResistance sends its byte Index.
 */
namespace Telbetor.Devices.Specialized.Ohmmeter
{
    public abstract class OhmmeterDisplayResolutionDecoder
    {
        public byte Index { get; protected set; }

    }
}
