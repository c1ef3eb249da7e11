/*
 * Base for digital filter choices, exposing a byte Index that subclasses set.
 */
namespace Telbetor.Devices.Specialized.Ohmmeter
{
    public abstract class OhmmeterDigitalFilterDecoder
    {
        public byte Index { get; protected set; }

    }
}
