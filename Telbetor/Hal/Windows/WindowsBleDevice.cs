/*
 * Wraps a Bluetooth LE device so that callers can read its connection state, look up GATT services
 * through the shared helper, and get a callback with true or false whenever the connection status
 * changes. Status events flow from the device through a private handler to the settable callback
 * until DisconnectAsync or Dispose detaches it.
 */
using Windows.Devices.Bluetooth;

namespace Telbetor.Hal.Windows;

/// <summary>
/// Provides a managed wrapper around Windows.Devices.Bluetooth.BluetoothLEDevice.
/// </summary>
public class WindowsBleDevice : IBleDevice, IDisposable
{
    private readonly BluetoothLEDevice _device;

    // Event handler for connected change
    public Action<bool> ConnectedChangedHandler { get; set; }

    /// <summary>
    /// Makes Dispose run its cleanup once; later calls do nothing.
    /// </summary>
    private bool disposedValue;

    public WindowsBleDevice(BluetoothLEDevice device)
    {
        _device = device;

        _device.ConnectionStatusChanged += ConnectionStatusChanged;
    }

    public Task<bool> GetConnectedAsync()
    {
        return Task.FromResult(_device.ConnectionStatus == BluetoothConnectionStatus.Connected);
    }

    public async Task<object> GetServiceAsync(string uuid, int timeoutms)
    {
        return await WindowsBTGATTHelpers.GetServiceAsync(_device, uuid, timeoutms);
    }

    /// <summary>
    /// Only stops status callbacks; the device stays open until Dispose.
    /// </summary>
    public Task DisconnectAsync()
    {
        _device.ConnectionStatusChanged -= ConnectionStatusChanged;

        return Task.CompletedTask;
    }

    private void ConnectionStatusChanged(BluetoothLEDevice sender, object args)
    {
        // Reports the status as it is when the event fires; nothing happens while no callback is
        // set.
        ConnectedChangedHandler?.Invoke(sender.ConnectionStatus == BluetoothConnectionStatus.Connected);
    }

    protected virtual void Dispose(bool disposing)
    {
        if (!disposedValue)
        {
            if (disposing)
            {
                // Remove event handlers
                _device.ConnectionStatusChanged -= ConnectionStatusChanged;

                // Dispose managed state (managed objects)
                _device.Dispose();
            }

            disposedValue = true;
        }
    }

    public void Dispose()
    {
        // Do not change this code. Put cleanup code in 'Dispose(bool disposing)' method
        Dispose(disposing: true);

        GC.SuppressFinalize(this);
    }
}
