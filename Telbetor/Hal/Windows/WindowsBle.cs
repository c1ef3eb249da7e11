using Telbetor.Utilities;
using Windows.Devices.Bluetooth;
using Windows.Devices.Bluetooth.Advertisement;
using Windows.Devices.Bluetooth.GenericAttributeProfile;
using Windows.Devices.Radios;
using Windows.Foundation;
using Windows.Storage.Streams;
using Action = System.Action;

namespace Telbetor.Hal.Windows;

/// <summary>
/// Windows implementation of IBle; the service object passed in and returned across this interface
/// is always a GattDeviceService.
/// </summary>
public class WindowsBle : IBle
{
    public Task<MacAddress> FindDeviceAddresAsync(CancellationToken token, string AliasName, short InRangeThresholdInDBm)
    {
        return WindowsBTGATTHelpers.FindDeviceAddressAsync(token, AliasName, InRangeThresholdInDBm);
    }

    public async Task<IBleDevice> DeviceFromBluetoothAddressAsync(MacAddress address)
    {
        // Get the device from the bluetooth address
        var device = await WindowsBTGATTHelpers.DeviceFromBluetoothAddressAsync(address);

        // A null device from the helper is passed on as null rather than wrapped, so callers must
        // check the result.
        return device == null ? null : new WindowsBleDevice(device);
    }

    /// <summary>
    /// The service argument is cast to GattDeviceService, so passing any other object type throws
    /// InvalidCastException.
    /// </summary>
    public async Task WriteToCharacteristicsAsync(object service, byte[] command, string uuid, CancellationToken token)
    {
        // Get the charateristics with the provided UUID
        var characteristic = await WindowsBTGATTHelpers.GetCharacteristicAsync((GattDeviceService)service, uuid, token);

        // Fail if the characteristic was not found
        if (characteristic == null)
        {
            throw new Exception("Gatt characteristic invalid");
        }

        // Write the command to the charateristic
        await WindowsBTGATTHelpers.WriteBytesToCharacteristicsAsync(characteristic, command);
    }

    /// <summary>
    /// Returns an action that detaches the handler; it removes the event subscription only and does
    /// not disable notifications on the device.
    /// </summary>
    public async Task<Action> SubscribeToCharacteristicsAsync(object service, string uuid, Action<byte[]> userHandler, CancellationToken token)
    {
        // Get the charateristics with the provided UUID
        var notifying = await WindowsBTGATTHelpers.GetCharacteristicAsync((GattDeviceService)service, uuid, token);

        // Fail if the characteristic was not found
        if (notifying == null)
        {
            throw new Exception("Gatt characteristic invalid");
        }

        // Enable notifications on the subscribed characteristic
        await WindowsBTGATTHelpers.SubscribeToCharacteristicsAsync(notifying);

        // Subscribe to notifications from the subscribed characteristic
        notifying.ValueChanged += eh;
        
        // Return the closure function to unsubscribe
        return () => notifying.ValueChanged -= eh;

        // Setup the event handler
        void eh(GattCharacteristic s, GattValueChangedEventArgs args)
        {
            // receive the data
            var reader = DataReader.FromBuffer(args.CharacteristicValue);

            // send it to the user ValueChanged handler as bytes
            var readdata = new byte[reader.UnconsumedBufferLength];
            // The whole buffer is copied, so the handler receives exactly the bytes of one
            // notification, which may be an empty array.
            reader.ReadBytes(readdata);
            // Runs on the thread that raises ValueChanged, not on the caller's context.
            userHandler(readdata);
        }
    }

    public async Task SetPoweredAsync(bool power)
    {
        // request permission to use Bluetooth
        var access = await Radio.RequestAccessAsync();
        // Without radio access the state cannot be changed, so this fails loudly instead of
        // silently ignoring the request.
        if (access != RadioAccessStatus.Allowed)
        {
            throw new Exception("Cannot access radio");
        }

        // Find the Bluetooth adapter
        var adapter = await BluetoothAdapter.GetDefaultAsync();    
        if (adapter == null)
        {
            throw new Exception("Bluetooth radio not found");
        }

        var radio = await adapter.GetRadioAsync();
        // The returned access status of SetStateAsync is not checked, so a refused change
        // completes without an error.
        await radio.SetStateAsync(power ? RadioState.On : RadioState.Off); 
    }

    public async Task<bool> GetPoweredAsync()
    {
        // request permission to use Bluetooth
        var access = await Radio.RequestAccessAsync();
        // Missing access or adapter is reported as powered off rather than thrown, unlike
        // SetPoweredAsync.
        if (access != RadioAccessStatus.Allowed)
        {
            return false;
        }

        // Find the Bluetooth adapter
        var adapter = await BluetoothAdapter.GetDefaultAsync();
        if (adapter == null)
        {
            return false;
        }

        var radio = await adapter.GetRadioAsync();
        return radio.State == RadioState.On; 
    }

    /// <summary>
    /// No effect on Windows; the request is accepted and ignored.
    /// </summary>
    public Task SetDiscoveringAsync(bool discoverable)
    {
        return Task.CompletedTask;
    }

    public Task<bool> GetDiscoveringAsync()
    {
        // Always reports discovering as true, whatever was last passed to SetDiscoveringAsync.
        return Task.FromResult(true);
    }
}
