// Stand-in for the WinRT Bluetooth LE API (Windows.Devices.Bluetooth, its GenericAttributeProfile
// and Advertisement namespaces, Windows.Devices.Enumeration, Windows.Devices.Radios,
// Windows.Storage.Streams, Windows.Foundation), which is not served here. It is the OS's radio:
// one adapter whose radio can be switched on and off, and the devices in range that a test puts
// there with BluetoothRange.Add (none by default, so then no advertisement is received and no
// device is found). Only the members that Telbetor.Hal.Windows calls are here; the asynchronous
// WinRT operations are plain Tasks.

using System.Collections.Concurrent;

namespace Windows.Foundation
{
    public delegate void TypedEventHandler<TSender, TResult>(TSender sender, TResult args);
}

namespace Windows.Storage.Streams
{
    public enum ByteOrder
    {
        LittleEndian,
        BigEndian
    }

    public interface IBuffer
    {
        uint Length { get; }
    }

    /// <summary>
    /// Bytes held in memory.
    /// </summary>
    internal sealed class MemoryBuffer : IBuffer
    {
        public MemoryBuffer(byte[] data)
        {
            Data = data;
        }

        public byte[] Data { get; }

        public uint Length => (uint)Data.Length;
    }

    public sealed class DataWriter
    {
        private readonly List<byte> m_Bytes = new List<byte>();

        public ByteOrder ByteOrder { get; set; }

        public void WriteBytes(byte[] value)
        {
            m_Bytes.AddRange(value);
        }

        public IBuffer DetachBuffer()
        {
            var buffer = new MemoryBuffer(m_Bytes.ToArray());
            m_Bytes.Clear();
            return buffer;
        }
    }

    public sealed class DataReader
    {
        private readonly byte[] m_Data;
        private int m_Position;

        private DataReader(byte[] data)
        {
            m_Data = data;
        }

        public uint UnconsumedBufferLength => (uint)(m_Data.Length - m_Position);

        public static DataReader FromBuffer(IBuffer buffer)
        {
            // Only a MemoryBuffer, such as the one DataWriter.DetachBuffer returns, can be read
            // here. Any other IBuffer throws InvalidCastException, while WinRT reads any IBuffer.
            return new DataReader(((MemoryBuffer)buffer).Data);
        }

        public void ReadBytes(byte[] value)
        {
            Array.Copy(m_Data, m_Position, value, 0, value.Length);
            m_Position += value.Length;
        }
    }
}

namespace Windows.Devices.Enumeration
{
    public enum DeviceAccessStatus
    {
        Unspecified,
        Allowed,
        DeniedByUser,
        DeniedBySystem
    }
}

namespace Windows.Devices.Radios
{
    public enum RadioAccessStatus
    {
        Unspecified,
        Allowed,
        DeniedByUser,
        DeniedBySystem
    }

    public enum RadioState
    {
        Unknown,
        On,
        Off,
        Disabled
    }

    /// <summary>
    /// The Bluetooth radio of this machine; it starts switched on.
    /// </summary>
    public sealed class Radio
    {
        internal static readonly Radio Bluetooth = new Radio();

        private Radio()
        {
        }

        public RadioState State { get; private set; } = RadioState.On;

        public static Task<RadioAccessStatus> RequestAccessAsync()
        {
            // The result is always Allowed in this stub, while WinRT can return DeniedByUser or
            // DeniedBySystem.
            return Task.FromResult(RadioAccessStatus.Allowed);
        }

        public Task<RadioAccessStatus> SetStateAsync(RadioState value)
        {
            // The state changes at once, and the result is always Allowed. Switching the radio off
            // here leaves every device connected and in range, unlike Windows, where connections
            // end when the radio goes off.
            State = value;
            return Task.FromResult(RadioAccessStatus.Allowed);
        }
    }
}

namespace Windows.Devices.Bluetooth
{
    using Windows.Devices.Bluetooth.GenericAttributeProfile;
    using Windows.Devices.Radios;
    using Windows.Foundation;

    public enum BluetoothCacheMode
    {
        Cached,
        Uncached
    }

    public enum BluetoothConnectionStatus
    {
        Disconnected,
        Connected
    }

    public sealed class BluetoothAdapter
    {
        private static readonly BluetoothAdapter s_Default = new BluetoothAdapter();

        public static Task<BluetoothAdapter> GetDefaultAsync()
        {
            // This stub always gives the one shared adapter, while WinRT gives null on a machine
            // that has no Bluetooth adapter.
            return Task.FromResult(s_Default);
        }

        public Task<Radio> GetRadioAsync()
        {
            return Task.FromResult(Radio.Bluetooth);
        }
    }

    public sealed class BluetoothSignalStrengthFilter
    {
        public short? InRangeThresholdInDBm { get; set; }

        public short? OutOfRangeThresholdInDBm { get; set; }

        public TimeSpan? OutOfRangeTimeout { get; set; }
    }

    /// <summary>
    /// The Bluetooth LE devices in range. A device stand-in advertises localName from address and
    /// serves one GATT service with the given characteristics; each write to a characteristic is
    /// handed to onWrite with a callback that sends a notification from a characteristic.
    /// </summary>
    public static class BluetoothRange
    {
        private static readonly ConcurrentDictionary<ulong, BluetoothLEDevice> s_Devices = new ConcurrentDictionary<ulong, BluetoothLEDevice>();

        public static void Add(ulong address, string localName, Guid service, Guid[] characteristics, Action<Guid, byte[], Action<Guid, byte[]>> onWrite)
        {
            s_Devices[address] = new BluetoothLEDevice(address, localName, new GattDeviceService(service, characteristics, onWrite));
        }

        /// <summary>
        /// The device goes out of range: its link drops.
        /// </summary>
        public static void Remove(ulong address)
        {
            if (s_Devices.TryRemove(address, out var device))
            {
                device.SetConnected(false);
            }
        }

        internal static IEnumerable<BluetoothLEDevice> Devices => s_Devices.Values;

        internal static bool InRange(BluetoothLEDevice device) => s_Devices.TryGetValue(device.BluetoothAddress, out var inRange) && inRange == device;
    }

    /// <summary>
    /// A device in range; FromBluetoothAddressAsync gives null for an address nobody answers from,
    /// as WinRT does. It is connected while its service is open and it stays in range.
    /// </summary>
    public sealed class BluetoothLEDevice : IDisposable
    {
        private readonly GattDeviceService m_Service;

        internal BluetoothLEDevice(ulong address, string localName, GattDeviceService service)
        {
            BluetoothAddress = address;
            LocalName = localName;
            m_Service = service;
            service.Device = this;
        }

        public event TypedEventHandler<BluetoothLEDevice, object> ConnectionStatusChanged;

        public ulong BluetoothAddress { get; }

        internal string LocalName { get; }

        public BluetoothConnectionStatus ConnectionStatus { get; private set; }

        public static Task<BluetoothLEDevice> FromBluetoothAddressAsync(ulong bluetoothAddress)
        {
            return Task.FromResult(BluetoothRange.Devices.FirstOrDefault(x => x.BluetoothAddress == bluetoothAddress));
        }

        public Task<GattDeviceServicesResult> GetGattServicesForUuidAsync(Guid serviceUuid, BluetoothCacheMode cacheMode)
        {
            return Task.FromResult(!BluetoothRange.InRange(this)
                ? new GattDeviceServicesResult(GattCommunicationStatus.Unreachable)
                : new GattDeviceServicesResult(GattCommunicationStatus.Success, m_Service.Uuid == serviceUuid ? m_Service : null));
        }

        internal void SetConnected(bool connected)
        {
            var status = connected ? BluetoothConnectionStatus.Connected : BluetoothConnectionStatus.Disconnected;
            if (status != ConnectionStatus)
            {
                ConnectionStatus = status;
                ConnectionStatusChanged?.Invoke(this, null);
            }
        }

        public void Dispose()
        {
            // Only the ConnectionStatusChanged handlers are dropped. ConnectionStatus and the
            // device's place in range stay as they were, whereas disposing the WinRT object
            // releases the device and can end its link.
            ConnectionStatusChanged = null;
        }
    }
}

namespace Windows.Devices.Bluetooth.GenericAttributeProfile
{
    using Windows.Devices.Enumeration;
    using Windows.Foundation;
    using Windows.Storage.Streams;

    public enum GattCommunicationStatus
    {
        Success,
        Unreachable,
        ProtocolError,
        AccessDenied
    }

    public enum GattOpenStatus
    {
        Unspecified,
        Success,
        AlreadyOpened,
        NotFound,
        SharingViolation,
        AccessDenied
    }

    public enum GattSharingMode
    {
        Unspecified,
        Exclusive,
        SharedReadOnly,
        SharedReadAndWrite
    }

    public enum GattClientCharacteristicConfigurationDescriptorValue
    {
        None,
        Notify,
        Indicate
    }

    public sealed class GattDeviceServicesResult
    {
        internal GattDeviceServicesResult(GattCommunicationStatus status, GattDeviceService service = null)
        {
            Status = status;
            Services = service == null ? new GattDeviceService[0] : new[] { service };
        }

        public GattCommunicationStatus Status { get; }

        public IReadOnlyList<GattDeviceService> Services { get; }
    }

    public sealed class GattCharacteristicsResult
    {
        internal GattCharacteristicsResult(GattCommunicationStatus status, IReadOnlyList<GattCharacteristic> characteristics)
        {
            Status = status;
            Characteristics = characteristics;
        }

        public GattCommunicationStatus Status { get; }

        public IReadOnlyList<GattCharacteristic> Characteristics { get; }
    }

    public sealed class GattSession
    {
        /// <summary>
        /// Nothing in this stub reads this value, so it has no effect on the link. In WinRT,
        /// setting it to true asks the system to keep the connection up.
        /// </summary>
        public bool MaintainConnection { get; set; }
    }

    public sealed class GattDeviceService
    {
        private readonly GattCharacteristic[] m_Characteristics;

        internal GattDeviceService(Guid uuid, Guid[] characteristics, Action<Guid, byte[], Action<Guid, byte[]>> onWrite)
        {
            Uuid = uuid;
            m_Characteristics = characteristics.Select(x => new GattCharacteristic(x, this)).ToArray();
            OnWrite = onWrite;
        }

        internal Windows.Devices.Bluetooth.BluetoothLEDevice Device { get; set; }

        internal Action<Guid, byte[], Action<Guid, byte[]>> OnWrite { get; }

        public Guid Uuid { get; }

        public GattSession Session { get; } = new GattSession();

        public Task<GattCharacteristicsResult> GetCharacteristicsAsync(Windows.Devices.Bluetooth.BluetoothCacheMode cacheMode)
        {
            return Task.FromResult(Windows.Devices.Bluetooth.BluetoothRange.InRange(Device)
                ? new GattCharacteristicsResult(GattCommunicationStatus.Success, m_Characteristics)
                : new GattCharacteristicsResult(GattCommunicationStatus.Unreachable, new GattCharacteristic[0]));
        }

        public Task<GattOpenStatus> OpenAsync(GattSharingMode sharingMode)
        {
            // The sharing mode is ignored, and the device is marked connected even when it is out
            // of range. The result is always Success, while WinRT can also report values such as
            // AlreadyOpened, NotFound or SharingViolation.
            Device.SetConnected(true);
            return Task.FromResult(GattOpenStatus.Success);
        }

        public Task<DeviceAccessStatus> RequestAccessAsync()
        {
            // The result is always Allowed here, while WinRT can return DeniedByUser or
            // DeniedBySystem.
            return Task.FromResult(DeviceAccessStatus.Allowed);
        }

        internal void Notify(Guid characteristic, byte[] value)
        {
            m_Characteristics.FirstOrDefault(x => x.Uuid == characteristic)?.Notify(value);
        }
    }

    public sealed class GattValueChangedEventArgs
    {
        internal GattValueChangedEventArgs(IBuffer value)
        {
            CharacteristicValue = value;
        }

        public IBuffer CharacteristicValue { get; }
    }

    /// <summary>
    /// Writes go to the device; notifications come only after the client enabled them.
    /// </summary>
    public sealed class GattCharacteristic
    {
        private readonly GattDeviceService m_Service;
        private bool m_Notifying;

        internal GattCharacteristic(Guid uuid, GattDeviceService service)
        {
            Uuid = uuid;
            m_Service = service;
        }

        public event TypedEventHandler<GattCharacteristic, GattValueChangedEventArgs> ValueChanged;

        public Guid Uuid { get; }

        public Task<GattCommunicationStatus> WriteValueAsync(IBuffer value)
        {
            if (!Windows.Devices.Bluetooth.BluetoothRange.InRange(m_Service.Device))
            {
                return Task.FromResult(GattCommunicationStatus.Unreachable);
            }
            m_Service.OnWrite(Uuid, ((MemoryBuffer)value).Data, m_Service.Notify);
            return Task.FromResult(GattCommunicationStatus.Success);
        }

        public Task<GattCommunicationStatus> WriteClientCharacteristicConfigurationDescriptorAsync(GattClientCharacteristicConfigurationDescriptorValue clientCharacteristicConfigurationDescriptorValue)
        {
            // Only Notify turns delivery on here, and Indicate switches it off, whereas WinRT
            // delivers indications through ValueChanged as well. The write succeeds even when the
            // device is out of range.
            m_Notifying = clientCharacteristicConfigurationDescriptorValue == GattClientCharacteristicConfigurationDescriptorValue.Notify;
            return Task.FromResult(GattCommunicationStatus.Success);
        }

        internal void Notify(byte[] value)
        {
            if (m_Notifying)
            {
                Task.Run(() => ValueChanged?.Invoke(this, new GattValueChangedEventArgs(new MemoryBuffer(value))));
            }
        }
    }
}

namespace Windows.Devices.Bluetooth.Advertisement
{
    using Windows.Foundation;

    public sealed class BluetoothLEAdvertisement
    {
        public string LocalName { get; set; }
    }

    public sealed class BluetoothLEAdvertisementFilter
    {
        public BluetoothLEAdvertisement Advertisement { get; set; } = new BluetoothLEAdvertisement();
    }

    public sealed class BluetoothLEAdvertisementReceivedEventArgs
    {
        internal BluetoothLEAdvertisementReceivedEventArgs(ulong address)
        {
            BluetoothAddress = address;
        }

        public ulong BluetoothAddress { get; }
    }

    public sealed class BluetoothLEAdvertisementWatcherStoppedEventArgs
    {
    }

    /// <summary>
    /// Watches for advertisements: on Start each device in range whose local name passes the filter
    /// is received (on another thread, as WinRT raises it); Stop raises Stopped.
    /// </summary>
    public sealed class BluetoothLEAdvertisementWatcher
    {
        private bool m_Started;

        public event TypedEventHandler<BluetoothLEAdvertisementWatcher, BluetoothLEAdvertisementReceivedEventArgs> Received;

        public event TypedEventHandler<BluetoothLEAdvertisementWatcher, BluetoothLEAdvertisementWatcherStoppedEventArgs> Stopped;

        public BluetoothLEAdvertisementFilter AdvertisementFilter { get; set; } = new BluetoothLEAdvertisementFilter();

        public Windows.Devices.Bluetooth.BluetoothSignalStrengthFilter SignalStrengthFilter { get; set; } = new Windows.Devices.Bluetooth.BluetoothSignalStrengthFilter();

        public void Start()
        {
            m_Started = true;
            var name = AdvertisementFilter.Advertisement.LocalName;
            // SignalStrengthFilter is never read, and each matching device is received once per
            // Start. A WinRT watcher filters by signal strength and keeps raising Received for
            // repeated advertisements while it runs.
            foreach (var device in Windows.Devices.Bluetooth.BluetoothRange.Devices.Where(x => string.IsNullOrEmpty(name) || x.LocalName == name))
            {
                Task.Run(() => Received?.Invoke(this, new BluetoothLEAdvertisementReceivedEventArgs(device.BluetoothAddress)));
            }
        }

        public void Stop()
        {
            if (m_Started)
            {
                m_Started = false;
                Stopped?.Invoke(this, new BluetoothLEAdvertisementWatcherStoppedEventArgs());
            }
        }
    }
}
