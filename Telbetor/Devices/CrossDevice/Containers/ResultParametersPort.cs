/*
 * Abstract descriptor of one controllable port; subclasses fill its values through protected
 * setters. An Address equal to AddressProccesorSteering (0xff) makes FromProcessorSteering true,
 * and one equal to AddressVirtualPort (0xfe) makes VirtualPort true. ResultParametersPortBlocked
 * starts empty. Its setter is private, but the list can still be filled through the returned
 * reference.
 */
using System.Collections.Generic;

namespace Telbetor.Devices.CrossDevice.Containers;

public abstract class ResultParametersPort
{
    public readonly byte AddressProccesorSteering = 0xff;
    public readonly byte AddressVirtualPort = 0xfe;

    protected ResultParametersPort()
    {
        ResultParametersPortBlocked = new List<ResultParametersPort>();
    }

    public byte Address { get; protected set; }
    public byte NumberOfPort { get; protected set; }
    public string Name { get; protected set; }
    public int Number { get; protected set; }
    public int DelayMsBeforeChange { get; protected set; }
    public bool ReadOnlyValue { get; protected set; }
    public bool FromProcessorSteering => Address == AddressProccesorSteering;
    public bool VirtualPort => Address == AddressVirtualPort;
    public List<ResultParametersPort> ResultParametersPortBlocked { get; private set; }
}
