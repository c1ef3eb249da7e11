/*
 * Abstract serial transport that owns a SerialPort created with 2048-byte input and output
 * buffers. The frame-builder constructor chains to the parameterless one, so the port exists
 * before FrameBuilder is assigned. Dispose() calls Dispose(true), which disposes the port, and
 * then suppresses finalization. Subclasses extend that cleanup by overriding Dispose(bool). Device
 * is an independent settable reference.
 */
using System;
using Telbetor.IO.SerialCommunication;

namespace Telbetor.Devices.Communication;

public abstract class SerialPortDeviceCommunicationBase : CommunicationBase, IDisposable
{
    private const int s_InputBufferSize = 2048;
    private const int s_OutputBufferSize = 2048;

    protected SerialPortDeviceCommunicationBase()
    {
        SerialPort = new SerialPort(s_InputBufferSize, s_OutputBufferSize);
    }

    protected SerialPortDeviceCommunicationBase(DeviceCommunicationFrameBuilder frameBuilder)
        : this()
    {
        FrameBuilder = frameBuilder;
    }

    public SerialPort SerialPort { get; set; }

    public Device Device { get; set; }

    public void Dispose()
    {
        Dispose(true);
        GC.SuppressFinalize(this);
    }

    /// <summary>
    /// Only the disposing path touches SerialPort; when disposing is false nothing is released
    /// here.
    /// </summary>
    protected virtual void Dispose(bool disposing)
    {
        if (disposing)
        {
            SerialPort.Dispose();
        }
    }
}
