/*
 * Declares switching one numbered relay on or off and resetting every relay.
 */
using Telbetor.Utilities;

namespace Telbetor.Devices.Specialized.HelmholzDriver
{
    public interface IHelmholzDriverFunctionality
    {
        void SetRelay(int realyNumber, bool state);
        void ResetAllRelays();
    }
}
