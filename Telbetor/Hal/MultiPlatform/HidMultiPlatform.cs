using System.Collections.ObjectModel;
using System.IO;
using System.Runtime.InteropServices;
using HidSharp;
using Microsoft.Win32.SafeHandles;
using Telbetor.Data;
using Telbetor.IO.HidCommunication;

namespace Telbetor.Hal.MultiPlatform;

/// <summary>
/// HID device access through HidSharp, which works on Windows, Linux and macOS. Report buffers
/// hold the report data without the leading report id.
/// </summary>
public class HidMultiPlatform
{
    /// <summary>
    /// Device interface class of HID devices.
    /// </summary>
    private static readonly Guid s_HidInterfaceGuid = new Guid("4D1E55B2-F16F-11CF-88CB-001111000030");

    private HidDevice m_Device;
    private HidStream m_Stream;
    private byte[] m_InputFeatureReportBuffer = new byte[0];
    private byte[] m_InputReportBuffer = new byte[0];

    public HidMultiPlatform()
    {
        DevicePath = string.Empty;
    }

    public string DevicePath { get; set; }

    public bool IsOpen { get; set; }

    public Collection<byte> InputFeatureReportBufferBytes => new Collection<byte>(m_InputFeatureReportBuffer);

    public Collection<byte> InputReportBufferBytes => new Collection<byte>(m_InputReportBuffer);

    /// <summary>
    /// Path and identity of every HID device present now.
    /// </summary>
    public static IncomparablePair<string, DeviceIdentity>[] GetDevices()
    {
        return DeviceList.Local.GetHidDevices().Select(device =>
        {
            var identity = new DeviceIdentity
            {
                VendorIdentity = device.VendorID.ToString("x4"),
                ProductIdentity = device.ProductID.ToString("x4")
            };
            try
            {
                identity.Description = device.GetProductName() ?? string.Empty;
            }
            catch (IOException)
            {
            }
            return new IncomparablePair<string, DeviceIdentity>(device.DevicePath, identity);
        }).ToArray();
    }

    /// <summary>
    /// Drops the input reports queued for the handle (HidD_FlushQueue); other systems keep no
    /// such queue for a handle, so there it reports false.
    /// </summary>
    public static bool FlushQueue(SafeFileHandle hidHandle)
    {
        return Environment.OSVersion.Platform == PlatformID.Win32NT && HidD_FlushQueue(hidHandle);
    }

    /// <summary>
    /// Registers the window for arrival and removal messages of devices of the given interface
    /// class (Windows only); elsewhere no registration is made and IntPtr.Zero is returned.
    /// </summary>
    public static IntPtr RegisterForDeviceNotifications(IntPtr formHandle, Guid classId)
    {
        if (Environment.OSVersion.Platform != PlatformID.Win32NT)
        {
            return IntPtr.Zero;
        }
        var filter = new DevBroadcastDeviceInterface
        {
            Size = Marshal.SizeOf(typeof(DevBroadcastDeviceInterface)),
            DeviceType = 5,
            ClassGuid = classId
        };
        return RegisterDeviceNotification(formHandle, ref filter, 0);
    }

    public static void StopReceivingDeviceNotifications(IntPtr deviceNotificationHandle)
    {
        if (deviceNotificationHandle != IntPtr.Zero)
        {
            UnregisterDeviceNotification(deviceNotificationHandle);
        }
    }

    /// <summary>
    /// Fills devicePaths with the paths of the HID devices present when myGuid is the HID
    /// interface class; true when at least one was found.
    /// </summary>
    public static bool FindDeviceFromGuid(Guid myGuid, ref List<string> devicePaths)
    {
        devicePaths = myGuid == s_HidInterfaceGuid
            ? DeviceList.Local.GetHidDevices().Select(device => device.DevicePath).ToList()
            : new List<string>();
        return devicePaths.Count > 0;
    }

    public bool Open()
    {
        if (IsOpen)
        {
            throw new HidCommunicationAlreadyOpenException();
        }
        m_Device = DeviceList.Local.GetHidDevices().FirstOrDefault(device => device.DevicePath == DevicePath);
        if (m_Device == null || !m_Device.TryOpen(out m_Stream))
        {
            throw new CannotOpenHidException();
        }
        IsOpen = true;
        return true;
    }

    public bool Close()
    {
        if (IsOpen)
        {
            m_Stream.Close();
            m_Stream = null;
            IsOpen = false;
        }
        return true;
    }

    /// <summary>
    /// Takes the report sizes of the opened device.
    /// </summary>
    public bool ObtainDeviceCapabilities()
    {
        CheckOpen();
        m_InputFeatureReportBuffer = new byte[Math.Max(m_Device.GetMaxFeatureReportLength() - 1, 0)];
        m_InputReportBuffer = new byte[Math.Max(m_Device.GetMaxInputReportLength() - 1, 0)];
        return true;
    }

    public bool ReadFeatureReport(byte reportIndex)
    {
        CheckOpen();
        var report = new byte[m_Device.GetMaxFeatureReportLength()];
        report[0] = reportIndex;
        if (!TryIo(() => m_Stream.GetFeature(report)))
        {
            return false;
        }
        m_InputFeatureReportBuffer = report.Skip(1).ToArray();
        return true;
    }

    /// <summary>
    /// reportContent starts with the report id.
    /// </summary>
    public bool WriteFeatureReport(byte[] reportContent)
    {
        CheckOpen();
        return TryIo(() => m_Stream.SetFeature(reportContent));
    }

    /// <summary>
    /// Sends an output report; controlReportContent starts with the report id.
    /// </summary>
    public bool SendControlReport(byte[] controlReportContent)
    {
        CheckOpen();
        return TryIo(() => m_Stream.Write(controlReportContent));
    }

    /// <summary>
    /// Reads one input report.
    /// </summary>
    public bool ReadControlReport()
    {
        CheckOpen();
        var report = new byte[m_Device.GetMaxInputReportLength()];
        var length = 0;
        if (!TryIo(() => length = m_Stream.Read(report)) || length == 0)
        {
            return false;
        }
        m_InputReportBuffer = report.Skip(1).Take(length - 1).ToArray();
        return true;
    }

    public byte[] GetInputFeatureReportBuffer()
    {
        return (byte[])m_InputFeatureReportBuffer.Clone();
    }

    public byte[] GetInputReportBuffer()
    {
        return (byte[])m_InputReportBuffer.Clone();
    }

    public string ObtainDeviceName()
    {
        CheckOpen();
        return m_Device.GetProductName();
    }

    public string ObtainSerialNumber()
    {
        CheckOpen();
        return m_Device.GetSerialNumber();
    }

    private void CheckOpen()
    {
        if (!IsOpen)
        {
            throw new HidCommunicationClosedException();
        }
    }

    private static bool TryIo(System.Action io)
    {
        try
        {
            io();
            return true;
        }
        catch (Exception e) when (e is IOException || e is TimeoutException)
        {
            return false;
        }
    }

    [StructLayout(LayoutKind.Sequential)]
    private struct DevBroadcastDeviceInterface
    {
        public int Size;
        public int DeviceType;
        public int Reserved;
        public Guid ClassGuid;
        public short Name;
    }

    [DllImport("hid.dll", SetLastError = true)]
    private static extern bool HidD_FlushQueue(SafeFileHandle hidDeviceObject);

    [DllImport("user32.dll", SetLastError = true)]
    private static extern IntPtr RegisterDeviceNotification(IntPtr recipient, ref DevBroadcastDeviceInterface notificationFilter, int flags);

    [DllImport("user32.dll", SetLastError = true)]
    private static extern bool UnregisterDeviceNotification(IntPtr handle);
}
