/*
 * Passes an EventContainer to the implementation; nothing is returned.
 */
using Telbetor.Devices.ElvaLix.Containers;

namespace Telbetor.Devices.ElvaLix;

public interface IMeterEvent
{
    void SetEvent(EventContainer eventContainer);
}
