namespace Telbetor.Hal;

/// <summary>
/// Reports serial ports appearing (deviceAdded) and disappearing (deviceRemoved) once
/// SubscribeForSerialPortChangeEvent has been called.
/// </summary>
public interface ISerialPortChangeMonitor
{
    event EventHandler<string> deviceAdded;

    event EventHandler<string> deviceRemoved;

    void SubscribeForSerialPortChangeEvent();
}
