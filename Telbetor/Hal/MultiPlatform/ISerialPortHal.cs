/*
 * Declares what a serial port backend must offer: port name, link type, timeouts and device
 * control block, open and close, purge and flush, counters of bytes moved, and a data-received
 * event. Read, ReadTo and Write take counts and start indexes but no arrays; their bytes pass
 * through GetInputBuffer, InputBufferBytes and SetOutputBuffer.
 */
using System.Collections.ObjectModel;
using System.IO.Ports;
using Telbetor.IO.SerialCommunication;

namespace Telbetor.Hal.MultiPlatform;

/// <summary>
/// Serial port backend behind Telbetor.IO.SerialCommunication.SerialPort: the local port
/// (SerialPortHal) or a port served over gRPC (GrpcSerialPortHal).
/// </summary>
public interface ISerialPortHal
{
    event SerialDataReceivedEventHandler DataReceived;

    string PortName { get; set; }

    int BytesWritten { get; }

    int BytesRead { get; }

    bool IsOpen { get; }

    int BytesToRead { get; }

    Collection<byte> InputBufferBytes { get; }

    CommunicationTimeouts Timeouts { get; set; }

    DeviceControlBlock DeviceControlBlock { get; set; }

    LinkType LinkType { get; set; }

    void ReloadRemoteAddress();

    byte[] GetInputBuffer();

    void SetOutputBuffer(byte[] outputBuffer);

    bool Open();

    bool ImportPortProperties();

    bool SetPortProperties();

    bool Purge(bool clearTX, bool clearRX, bool abortTX, bool abortRX);

    bool Flush();

    /// <summary>
    /// One overload reads until the predicate accepts the received bytes, the other until a given
    /// text is seen a number of times.
    /// </summary>
    bool ReadTo(Func<byte[], bool> predicate, int inputBufferStartIndex);

    bool ReadTo(string value, int lines, int inputBufferStartIndex);

    bool Read(int numberOfBytesToRead, int inputBufferStartIndex);

    bool Write(int numberOfBytesToWrite);

    bool Close();

    void Dispose(bool disposing);
}
