/*
 * Immutable pairing of a port descriptor with a boolean state, passed to and returned from the
 * controller's group set and get calls.
 */
namespace Telbetor.Devices.CrossDevice.Containers;

public class PortStates
{
    public PortStates(ResultParametersPort resultParametersPort, bool state)
    {
        ResultParametersPort = resultParametersPort;
        State = state;
    }

    public ResultParametersPort ResultParametersPort { get; private set; }
    public bool State { get; private set; }
}
