/*
 * Forwards each IBle operation unchanged to one WindowsBle instance that is created along with the
 * object, so this class adds no logic of its own. Device lookup by address, address search by
 * alias name and signal threshold, adapter power and discovery state, and characteristic
 * subscription and writes all return the WindowsBle task as it is. Results, cancellation and
 * exceptions therefore behave exactly as the WindowsBle methods define them.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using Telbetor.Hal.Windows;
using Telbetor.Utilities;
using Action = System.Action;

namespace Telbetor.Hal
{
    public class Ble: IBle
    {
        public Task<IBleDevice> DeviceFromBluetoothAddressAsync(MacAddress address)
        {
            return windowsBle.DeviceFromBluetoothAddressAsync(address);
        }

        public Task<MacAddress> FindDeviceAddresAsync(CancellationToken token, string AliasName, short InRangeThresholdInDBm)
        {
            return windowsBle.FindDeviceAddresAsync(token, AliasName, InRangeThresholdInDBm);
        }

        public Task SetDiscoveringAsync(bool discoverable)
        {
            return windowsBle.SetDiscoveringAsync(discoverable);
        }

        public Task SetPoweredAsync(bool power)
        {
            return windowsBle.SetPoweredAsync(power);
        }

        public Task<bool> GetDiscoveringAsync()
        {
            return windowsBle.GetDiscoveringAsync();
        }

        public Task<bool> GetPoweredAsync()
        {
            return windowsBle.GetPoweredAsync();
        }

        public Task<Action> SubscribeToCharacteristicsAsync(object service, string uuid, Action<byte[]> userHandler, CancellationToken token)
        {
            return windowsBle.SubscribeToCharacteristicsAsync(service, uuid, userHandler, token);
        }

        public Task WriteToCharacteristicsAsync(object service, byte[] command, string uuid, CancellationToken token)
        {
            return windowsBle.WriteToCharacteristicsAsync(service, command, uuid, token);
        }

        /// <summary>
        /// Created once per Ble and used by every call; it is the only state this class holds.
        /// </summary>
        WindowsBle windowsBle = new WindowsBle();
    }
}
