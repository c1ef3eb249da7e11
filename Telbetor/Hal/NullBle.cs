/*
 * Implements IBle with no hardware behind it: every call finishes at once without doing anything.
 * Arguments and cancellation tokens are ignored. Queries report a null device, an address built
 * from 0, and false for both powered and discovering. Setters and writes return a completed task.
 * Subscribing yields an Action that does nothing, so callers can invoke it without a null check.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using Telbetor.Utilities;
using Action = System.Action;

namespace Telbetor.Hal
{
    public class NullBle : IBle
    {
        public Task<IBleDevice> DeviceFromBluetoothAddressAsync(MacAddress address)
        {
            // Callers must handle this null device result.
            return Task.FromResult<IBleDevice>(null);
        }

        public Task<MacAddress> FindDeviceAddresAsync(CancellationToken token, string AliasName, short InRangeThresholdInDBm)
        {
            return Task.FromResult(new MacAddress(0));
        }

        public Task<bool> GetDiscoveringAsync()
        {
            return Task.FromResult(false);
        }

        public Task<bool> GetPoweredAsync()
        {
            return Task.FromResult(false);
        }

        public Task SetDiscoveringAsync(bool discoverable)
        {
            return Task.CompletedTask;
        }

        public Task SetPoweredAsync(bool power)
        {
            return Task.CompletedTask;
        }

        public Task<Action> SubscribeToCharacteristicsAsync(object service, string uuid, Action<byte[]> userHandler, CancellationToken token)
        {
            return Task.FromResult<Action>(() => { });
        }

        public Task WriteToCharacteristicsAsync(object service, byte[] command, string uuid, CancellationToken token)
        {
            return Task.CompletedTask;
        }
    }
}
