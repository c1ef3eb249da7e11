/*
 * Exercises the Bluetooth LE wrapper against a simulated radio, BluetoothRange, where a device is
 * registered by address, name, service and characteristics, with a callback that answers writes.
 * One test walks the whole path: it scans by name, resolves the address to a device and opens its
 * service. It then subscribes to notifications, writes and gets the bytes back reversed, and
 * checks that the connection callback saw one connect and one disconnect. The other tests cover a
 * name that nobody advertises and switching the radio off and on.
 */
using Telbetor.Hal;
using Telbetor.Utilities;
using Windows.Devices.Bluetooth;
using Xunit;

namespace Telbetor.Tests.Core
{
    public class BleTests
    {
        private static readonly Guid Service = new Guid("0000fff0-0000-1000-8000-00805f9b34fb");
        private static readonly Guid Write = new Guid("0000fff3-0000-1000-8000-00805f9b34fb");
        private static readonly Guid Notify = new Guid("0000fff4-0000-1000-8000-00805f9b34fb");

        [Fact]
        public async Task BleFindsADeviceByNameWritesToItAndGetsItsNotifications()
        {
            // A device that answers each write with the bytes reversed, from its notify characteristic.
            BluetoothRange.Add(0xA1B2C3D4E5F6, "CORE-BLE", Service, new[] { Write, Notify }, (uuid, data, notify) => notify(Notify, Enumerable.Reverse(data).ToArray()));
            try
            {
                var ble = new Ble();
                // One five-second budget for the scan, the subscription and the write together.
                var token = new CancellationTokenSource(5000).Token;
                var address = await ble.FindDeviceAddresAsync(token, "CORE-BLE", -90);
                Assert.Equal("A1:B2:C3:D4:E5:F6", address.ToString());
                var device = await ble.DeviceFromBluetoothAddressAsync(address);
                var links = new List<bool>();
                // Records each connection change in order; the last assert expects exactly true,
                // then false.
                device.ConnectedChangedHandler = links.Add;
                var service = await device.GetServiceAsync(Service.ToString(), 3000);
                Assert.True(await device.GetConnectedAsync());

                var received = new TaskCompletionSource<byte[]>();
                var unsubscribe = await ble.SubscribeToCharacteristicsAsync(service, Notify.ToString(), data => received.TrySetResult(data), token);
                await ble.WriteToCharacteristicsAsync(service, new byte[] { 1, 2, 3 }, Write.ToString(), token);
                // The delay bounds the wait, so a missing notification fails the assert instead of
                // hanging the test.
                Assert.Same(received.Task, await Task.WhenAny(received.Task, Task.Delay(5000)));
                Assert.Equal(new byte[] { 3, 2, 1 }, received.Task.Result);
                unsubscribe();

                // The service UUID is not a characteristic; ThrowsAsync requires exactly
                // Exception, not a subclass.
                await Assert.ThrowsAsync<Exception>(() => ble.WriteToCharacteristicsAsync(service, new byte[] { 1 }, Service.ToString(), token));
                // Taking the device out of range comes before the check, and it is what should add
                // the false entry to links.
                BluetoothRange.Remove(0xA1B2C3D4E5F6);
                Assert.Equal(new[] { true, false }, links);
            }
            finally
            {
                // Also runs after the removal above on success; on failure it keeps the fake
                // device out of later tests.
                BluetoothRange.Remove(0xA1B2C3D4E5F6);
            }
        }

        [Fact]
        public async Task ANameNobodyAdvertisesGivesTheZeroAddressAndNoDevice()
        {
            var ble = new Ble();
            // A 200 ms token cuts the scan short; the test expects an invalid address back rather
            // than an exception.
            var address = await ble.FindDeviceAddresAsync(new CancellationTokenSource(200).Token, "CORE-NOBODY", -90);
            Assert.False(address.IsValid());
            Assert.Null(await ble.DeviceFromBluetoothAddressAsync(address));
        }

        [Fact]
        public async Task TheRadioIsSwitchedOffAndOn()
        {
            var ble = new Ble();
            await ble.SetPoweredAsync(false);
            Assert.False(await ble.GetPoweredAsync());
            await ble.SetPoweredAsync(true);
            Assert.True(await ble.GetPoweredAsync());
        }
    }
}
