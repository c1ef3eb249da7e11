/*
 * Static helpers over the WinRT Bluetooth LE API, taking a device from advertisement scan to GATT
 * I/O. The parameter types chain the calls. FindDeviceAddressAsync yields a MacAddress,
 * DeviceFromBluetoothAddressAsync turns it into a BluetoothLEDevice, and GetServiceAsync opens a
 * service by UUID. GetCharacteristicAsync then picks a characteristic, which
 * SubscribeToCharacteristicsAsync and WriteBytesToCharacteristicsAsync use. Failures surface
 * differently per helper: some return null, others throw a plain Exception or an
 * OperationCanceledException.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using System.Runtime.InteropServices;
using Google.Protobuf;

using Windows.Devices.Bluetooth;
using Windows.Devices.Bluetooth.GenericAttributeProfile;
using Windows.Devices.Enumeration;
using Windows.Storage.Streams;
using Windows.Devices.Bluetooth.Advertisement;
using System.Threading;
using Telbetor.Utilities;

namespace Telbetor.Hal.Windows
{
    internal static class WindowsBTGATTHelpers
    {
        /// <summary>
        /// Retries the uncached characteristic read with no delay until it succeeds or the token is
        /// cancelled. Any exception from the read returns null. An unknown UUID also yields null.
        /// </summary>
        public static async Task<GattCharacteristic?> GetCharacteristicAsync(
              GattDeviceService service, string uuid, CancellationToken token)
        {
            GattCharacteristicsResult result;

            // A do-while, so the read is attempted once even if the token is already cancelled.
            do
            {
                try
                {
                    result = await service.GetCharacteristicsAsync(
                        BluetoothCacheMode.Uncached);
                }
                catch (Exception)
                {
                    return null;
                }
            } while (!token.IsCancellationRequested &&
                      result.Status != GattCommunicationStatus.Success);

            // Reached with a failed status only when cancellation stopped the retries.
            if (result.Status != GattCommunicationStatus.Success)
            {
                throw new Exception(
                     "characteristic status " +
                     result.Status.ToString());
            }

            // The uuid string is parsed per element, so a malformed uuid throws only if at least
            // one characteristic exists.
            return result.Characteristics.FirstOrDefault(
                               x => x.Uuid == new Guid(uuid));
        }

        public static async Task WriteBytesToCharacteristicsAsync(
            GattCharacteristic writable, byte[] command)
        {
            var stream = new DataWriter();
            // ByteOrder affects only numeric writes; WriteBytes copies the array unchanged.
            stream.ByteOrder = ByteOrder.LittleEndian;
            stream.WriteBytes(command);

            GattCommunicationStatus status =
                await writable.WriteValueAsync(stream.DetachBuffer());
            if (status != GattCommunicationStatus.Success)
            {
                throw new Exception("Write status " + status.ToString());
            }
        }

        public static async Task SubscribeToCharacteristicsAsync(
            GattCharacteristic readable)
        {
            // Writing Notify to the client configuration descriptor asks the device to push
            // updates. The values then arrive through the characteristic's ValueChanged event.
            GattCommunicationStatus status =
            await readable.WriteClientCharacteristicConfigurationDescriptorAsync(
                GattClientCharacteristicConfigurationDescriptorValue.Notify);
            if (status != GattCommunicationStatus.Success)
            {
                throw new Exception("Notify subscription failed");
            }
        }

        /// <summary>
        /// The timeout is checked only after each GetGattServicesForUuidAsync call returns. A
        /// single slow call therefore runs past timeoutms, and on expiry an
        /// OperationCanceledException is thrown. Non-success statuses retry at once.
        /// </summary>
        public static async Task<GattDeviceService?> GetServiceAsync(
            BluetoothLEDevice device, string uuid, int timeoutms)
        {
            using var cts = new CancellationTokenSource(timeoutms);

            while (true)
            {
                var result = await device.GetGattServicesForUuidAsync(
                    new Guid(uuid), BluetoothCacheMode.Uncached);

                cts.Token.ThrowIfCancellationRequested();

                if (result.Status != GattCommunicationStatus.Success)
                {
                    continue;
                }

                // First throws if a successful result holds no matching service.
                var service = result.Services.First(
                    x => x.Uuid == new Guid(uuid));
                // MaintainConnection keeps the GATT session open rather than letting the system
                // drop it between operations.
                service.Session.MaintainConnection = true;

                var OpenServiceStatus = await service.OpenAsync(
                    GattSharingMode.SharedReadAndWrite);
                if (OpenServiceStatus != GattOpenStatus.Success)
                {
                    throw new Exception("Cannot open service");
                }

                var status = await service.RequestAccessAsync();
                if (status != DeviceAccessStatus.Allowed)
                {
                    throw new Exception("Access status " + status.ToString());
                }

                return service;
            }
        }

        /// <summary>
        /// Completes with the address from the first advertisement that passes the LocalName and
        /// signal filters. If the watcher stops first or the token is cancelled, it returns
        /// MacAddress(0) instead.
        /// </summary>
        public static async Task<MacAddress> FindDeviceAddressAsync(
            CancellationToken token, string? AliasName, short InRangeThresholdInDBm)
        {
            var tcs = new TaskCompletionSource<ulong>();

            BluetoothLEAdvertisementWatcher watcher =
                new BluetoothLEAdvertisementWatcher();
            watcher.AdvertisementFilter.Advertisement.LocalName = AliasName;
            watcher.SignalStrengthFilter.InRangeThresholdInDBm = InRangeThresholdInDBm;
            // A device is treated as out of range once it stays below -82 dBm for 2000 ms.
            watcher.SignalStrengthFilter.OutOfRangeThresholdInDBm = -82;
            watcher.SignalStrengthFilter.OutOfRangeTimeout =
                TimeSpan.FromMilliseconds(2000);

            void Received(
                BluetoothLEAdvertisementWatcher s,
                BluetoothLEAdvertisementReceivedEventArgs e)
            {
                // TrySetResult lets the first outcome win; later advertisements, stops or
                // cancellation are ignored.
                tcs.TrySetResult(e.BluetoothAddress);
            }
            watcher.Received += Received;

            void Stopped(
                BluetoothLEAdvertisementWatcher s,
                BluetoothLEAdvertisementWatcherStoppedEventArgs e)
            {
                tcs.TrySetResult(0);
            }
            watcher.Stopped += Stopped;
            // If the token is already cancelled, Register runs the callback immediately, so the
            // result is 0 before scanning starts.
            token.Register(() => tcs.TrySetResult(0));

            watcher.Start();
            var result = await tcs.Task;

            // Stop may raise Stopped, which is harmless now that the task is complete. Handlers
            // are removed only after stopping.
            watcher.Stop();
            watcher.Received -= Received;
            watcher.Stopped -= Stopped;

            return new MacAddress(result);
        }


        /// <summary>
        /// Yields null both when the lookup throws and when the platform finds no device at that
        /// address.
        /// </summary>
        public static async Task<BluetoothLEDevice?> DeviceFromBluetoothAddressAsync(
            MacAddress address)
        {
            try
            {
                return await BluetoothLEDevice.FromBluetoothAddressAsync(address.ToUlong());
            }
            catch
            {
                return null;
            }
        }
    }
}
