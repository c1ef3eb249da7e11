using System;
using System.Threading;
using System.Threading.Tasks;
using Telbetor.Hal.Windows;
using Telbetor.Utilities;
using Action = System.Action;

namespace Telbetor.Hal
{
    /// <summary>
    /// IBle implementation that forwards every call to one WindowsBle instance created with this
    /// object.
    /// </summary>
    public class Ble: IBle
    {
        public Task<IBleDevice> DeviceFromBluetoothAddressAsync(MacAddress address)
        {
            return device.DeviceFromBluetoothAddressAsync(address);
        }

        /// <summary>
        /// The parameter order is token first, unlike the subscribe and write methods, where the
        /// token comes last.
        /// </summary>
        public Task<MacAddress> FindDeviceAddresAsync(CancellationToken token, string AliasName, short InRangeThresholdInDBm)
        {
            return device.FindDeviceAddresAsync(token, AliasName, InRangeThresholdInDBm);
        }

        public Task SetDiscoveringAsync(bool discoverable)
        {
            return device.SetDiscoveringAsync(discoverable);
        }

        public Task SetPoweredAsync(bool power)
        {
            return device.SetPoweredAsync(power);
        }

        public Task<bool> GetDiscoveringAsync()
        {
            return device.GetDiscoveringAsync();
        }

        public Task<bool> GetPoweredAsync()
        {
            return device.GetPoweredAsync();
        }

        /// <summary>
        /// The returned Action is handed back to the caller. What it does is decided by WindowsBle.
        /// </summary>
        public Task<Action> SubscribeToCharacteristicsAsync(object service, string uuid, Action<byte[]> userHandler, CancellationToken token)
        {
            return device.SubscribeToCharacteristicsAsync(service, uuid, userHandler, token);
        }

        public Task WriteToCharacteristicsAsync(object service, byte[] command, string uuid, CancellationToken token)
        {
            return device.WriteToCharacteristicsAsync(service, command, uuid, token);
        }

        /// <summary>
        /// Created per instance, so each Ble object has its own WindowsBle.
        /// </summary>
        WindowsBle device = new WindowsBle();
    }
}
