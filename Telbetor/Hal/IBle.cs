using Telbetor.Utilities;

namespace Telbetor.Hal;

/// <summary>
/// Bluetooth LE radio: finding a device, its GATT characteristics, and the radio state.
/// </summary>
public interface IBle
{
    Task<IBleDevice> DeviceFromBluetoothAddressAsync(MacAddress address);

    Task<MacAddress> FindDeviceAddresAsync(CancellationToken token, string AliasName, short InRangeThresholdInDBm);

    Task SetDiscoveringAsync(bool discoverable);

    Task SetPoweredAsync(bool power);

    Task<bool> GetDiscoveringAsync();

    Task<bool> GetPoweredAsync();

    Task<System.Action> SubscribeToCharacteristicsAsync(object service, string uuid, Action<byte[]> userHandler, CancellationToken token);

    Task WriteToCharacteristicsAsync(object service, byte[] command, string uuid, CancellationToken token);
}

/// <summary>
/// One Bluetooth LE device found by IBle.
/// </summary>
public interface IBleDevice
{
    Action<bool> ConnectedChangedHandler { get; set; }

    Task<bool> GetConnectedAsync();

    Task<object> GetServiceAsync(string uuid, int timeoutms);

    Task DisconnectAsync();
}
