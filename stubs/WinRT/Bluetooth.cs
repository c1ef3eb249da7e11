// Stand-in for the WinRT Bluetooth LE API (Windows.Devices.Bluetooth, its GenericAttributeProfile
// and Advertisement namespaces, Windows.Devices.Enumeration, Windows.Devices.Radios,
// Windows.Storage.Streams, Windows.Foundation), which is not served here. It is the OS's radio:
// one adapter whose radio can be switched on and off, and no devices in range, so no
// advertisement is ever received and no device is found. Only the members that
// Telbetor.Hal.Windows calls are here; the asynchronous WinRT operations are plain Tasks.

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
            return Task.FromResult(RadioAccessStatus.Allowed);
        }

        public Task<RadioAccessStatus> SetStateAsync(RadioState value)
        {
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
    /// A device in range; there are none, so FromBluetoothAddressAsync gives null, as WinRT does
    /// for an address that does not answer.
    /// </summary>
    public sealed class BluetoothLEDevice : IDisposable
    {
        private BluetoothLEDevice()
        {
        }

        public event TypedEventHandler<BluetoothLEDevice, object> ConnectionStatusChanged;

        public BluetoothConnectionStatus ConnectionStatus => BluetoothConnectionStatus.Disconnected;

        public static Task<BluetoothLEDevice> FromBluetoothAddressAsync(ulong bluetoothAddress)
        {
            return Task.FromResult<BluetoothLEDevice>(null);
        }

        public Task<GattDeviceServicesResult> GetGattServicesForUuidAsync(Guid serviceUuid, BluetoothCacheMode cacheMode)
        {
            return Task.FromResult(new GattDeviceServicesResult());
        }

        public void Dispose()
        {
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

    /// <summary>
    /// No device answers, so every result reports the device unreachable.
    /// </summary>
    public sealed class GattDeviceServicesResult
    {
        public GattCommunicationStatus Status => GattCommunicationStatus.Unreachable;

        public IReadOnlyList<GattDeviceService> Services { get; } = new GattDeviceService[0];
    }

    public sealed class GattCharacteristicsResult
    {
        public GattCommunicationStatus Status => GattCommunicationStatus.Unreachable;

        public IReadOnlyList<GattCharacteristic> Characteristics { get; } = new GattCharacteristic[0];
    }

    public sealed class GattSession
    {
        public bool MaintainConnection { get; set; }
    }

    public sealed class GattDeviceService
    {
        private GattDeviceService()
        {
        }

        public Guid Uuid { get; }

        public GattSession Session { get; } = new GattSession();

        public Task<GattCharacteristicsResult> GetCharacteristicsAsync(Windows.Devices.Bluetooth.BluetoothCacheMode cacheMode)
        {
            return Task.FromResult(new GattCharacteristicsResult());
        }

        public Task<GattOpenStatus> OpenAsync(GattSharingMode sharingMode)
        {
            return Task.FromResult(GattOpenStatus.NotFound);
        }

        public Task<DeviceAccessStatus> RequestAccessAsync()
        {
            return Task.FromResult(DeviceAccessStatus.Allowed);
        }
    }

    public sealed class GattValueChangedEventArgs
    {
        public IBuffer CharacteristicValue { get; }
    }

    public sealed class GattCharacteristic
    {
        private GattCharacteristic()
        {
        }

        public event TypedEventHandler<GattCharacteristic, GattValueChangedEventArgs> ValueChanged;

        public Guid Uuid { get; }

        public Task<GattCommunicationStatus> WriteValueAsync(IBuffer value)
        {
            return Task.FromResult(GattCommunicationStatus.Unreachable);
        }

        public Task<GattCommunicationStatus> WriteClientCharacteristicConfigurationDescriptorAsync(GattClientCharacteristicConfigurationDescriptorValue clientCharacteristicConfigurationDescriptorValue)
        {
            return Task.FromResult(GattCommunicationStatus.Unreachable);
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
        public ulong BluetoothAddress { get; }
    }

    public sealed class BluetoothLEAdvertisementWatcherStoppedEventArgs
    {
    }

    /// <summary>
    /// Watches for advertisements; with no device in range it receives none, and Stop raises
    /// Stopped.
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
