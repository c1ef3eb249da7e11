/*
 * Base for analog filter choices; GetTableResistance reads only its byte Index.
 */
namespace Telbetor.Devices.Specialized.Ohmmeter
{
    public abstract class OhmmeterAnalogFilterDecoder
    {
        public byte Index { get; protected set; }

    }
}
