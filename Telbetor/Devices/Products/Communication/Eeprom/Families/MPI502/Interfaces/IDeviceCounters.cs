/*
 * One call that returns the device counters, and clears them when clearCounters is true.
 */
using Telbetor.Devices.Products.Communication.Eeprom.Families.MPI502.Container;

namespace Telbetor.Devices.Products.Communication.Eeprom.Families.MPI502.Interfaces
{
    public interface IDeviceCounters
    {
        DeviceCounters ReadResetCounters(bool clearCounters);
    }
}
