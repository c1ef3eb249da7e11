/*
 * Base for integration time choices, exposing a byte Index that subclasses set.
 */
namespace Telbetor.Devices.Specialized.Ohmmeter
{
    public abstract class OhmmeterIntegrationTime
    {
        public byte Index { get; protected set; }

    }
}
