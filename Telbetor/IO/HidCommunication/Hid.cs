/*
 * Wraps one HidHal, created per Hid instance, and forwards the device path, the open flag, the
 * report buffers and every report and device-query operation to it, so the bool results are the
 * HAL's own success flags. The static members call HidMultiPlatform directly for device
 * enumeration and queue flushing and need no instance. Dispose closes the device only when IsOpen
 * reports true; otherwise it does nothing.
 */
using System;
using System.Collections.ObjectModel;
using Microsoft.Win32.SafeHandles;
using Telbetor.Hal;
using Telbetor.Hal.MultiPlatform;
using Telbetor.Data;

namespace Telbetor.IO.HidCommunication;

public sealed class Hid : IDisposable
{
    #region Private data member

    private readonly HidHal m_HidHal;

    #endregion

    #region Public static properties

    /// <summary>
    /// Report-type codes: 0 for input, 1 for output and 2 for feature. Each getter returns a fixed
    /// value.
    /// </summary>
    public static short HidPInput => 0;

    public static short HidPOutput => 1;

    public static short HidPFeature => 2;

    #endregion

    #region Public constructor

    public Hid()
    {
        m_HidHal = new HidHal();
    }

    #endregion

    #region Public properties

    public string DevicePath
    {
        get => m_HidHal.DevicePath;
        set => m_HidHal.DevicePath = value;
    }

    public bool IsOpen
    {
        get => m_HidHal.IsOpen;
        // The setter writes the HAL's flag directly, and this is the flag Dispose checks to decide
        // whether to call Close.
        set => m_HidHal.IsOpen = value;
    }

    public Collection<byte> InputFeatureReportBufferBytes => m_HidHal.InputFeatureReportBufferBytes;

    public Collection<byte> InputReportBufferBytes => m_HidHal.InputReportBufferBytes;

    #endregion

    #region Public static methods

    public static IncomparablePair<string, DeviceIdentity>[] GetDevices()
    {
        return HidMultiPlatform.GetDevices();
    }

    public static bool FlushQueue(SafeFileHandle hidHandle)
    {
        return HidMultiPlatform.FlushQueue(hidHandle);
    }

    #endregion

    #region Public methods

    public void Dispose()
    {
        Dispose(true);
        GC.SuppressFinalize(this);
    }

    public void Dispose(bool disposing)
    {
        // A call with disposing false never closes the device, and Close's result is discarded
        // here.
        if (disposing && IsOpen)
        {
            Close();
        }
    }

    public bool ReadFeatureReport(byte reportIndex)
    {
        return m_HidHal.ReadFeatureReport(reportIndex);
    }

    public bool WriteFeatureReport(byte[] reportContent)
    {
        return m_HidHal.WriteFeatureReport(reportContent);
    }

    public bool SendControlReport(byte[] controlReportContent)
    {
        return m_HidHal.SendControlReport(controlReportContent);
    }

    public bool ReadControlReport()
    {
        return m_HidHal.ReadControlReport();
    }

    public bool Open()
    {
        return m_HidHal.Open();
    }

    public bool Close()
    {
        return m_HidHal.Close();
    }

    public bool ObtainDeviceCapabilities()
    {
        return m_HidHal.ObtainDeviceCapabilities();
    }

    public byte[] GetInputFeatureReportBuffer()
    {
        return m_HidHal.GetInputFeatureReportBuffer();
    }

    public byte[] GetInputReportBuffer()
    {
        return m_HidHal.GetInputReportBuffer();
    }

    public string ObtainDeviceName()
    {
        return m_HidHal.ObtainDeviceName();
    }

    public string ObtainSerialNumber()
    {
        return m_HidHal.ObtainSerialNumber();
    }

    #endregion
}
