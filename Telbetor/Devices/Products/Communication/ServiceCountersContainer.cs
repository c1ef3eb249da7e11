/*
 * Holds one service counter's name and value as strings. Both have private setters and are
 * assigned only in the constructor.
 */
using Telbetor.ComponentModel;

namespace Telbetor.Devices.Products.Communication
{
    public class ServiceCountersContainer
    {
        public ServiceCountersContainer(string counterName, string counterValue)
        {
            this.CounterName = counterName;
            this.CounterValue = counterValue;
        }

        public string CounterValue { get; private set; }

        public string CounterName { get; private set; }
    }
}
