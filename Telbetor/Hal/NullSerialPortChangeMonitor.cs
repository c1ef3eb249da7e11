using System;

namespace Telbetor.Hal;

/// <summary>
/// Callbacks' usages are not supported
/// </summary>
public class NullSerialPortChangeMonitor : ISerialPortChangeMonitor
{
    public event EventHandler<string>? deviceAdded;
    public event EventHandler<string>? deviceRemoved;

    public void SubscribeForSerialPortChangeEvent()
    {
    }
}
