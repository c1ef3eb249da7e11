/*
 * Base for averaging decoders: holds a byte Index that only subclasses can set.
 */
namespace Telbetor.Devices.Specialized.Ohmmeter
{
    public abstract class OhmmeterAveragingDecoder
    {
        public byte Index { get; protected set; }
    }
}
