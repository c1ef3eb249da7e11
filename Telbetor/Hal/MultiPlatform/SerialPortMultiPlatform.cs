using System.Collections.ObjectModel;
using System.Diagnostics;
using System.IO;
using System.IO.Ports;
using System.Text;
using Telbetor.IO;
using Telbetor.IO.SerialCommunication;
using Telbetor.IO.SerialCommunication.Advanced;
using Telbetor.Properties;

namespace Telbetor.Hal.MultiPlatform;

/// <summary>
/// Local serial port over the system's serial device (SerialLine: System.IO.Ports.SerialPort on
/// Windows, the terminal interface on Unix). The DCB and the timeouts are kept here:
/// SetPortProperties applies the DCB to the port, and each Read and Write takes its time limits
/// from the timeouts the way Win32 COMMTIMEOUTS do (constant plus multiplier per byte, and the
/// interval timeout between bytes once the first byte has come).
/// </summary>
public class SerialPortMultiPlatform : ISerialPortHal, IDisposable
{
    private readonly SerialLine m_Port = SerialLine.Create();
    private readonly byte[] m_InputBuffer;
    private readonly byte[] m_OutputBuffer;

    public SerialPortMultiPlatform(int inputBufferSize, int outputBufferSize)
    {
        m_InputBuffer = new byte[inputBufferSize];
        m_OutputBuffer = new byte[outputBufferSize];
        DeviceControlBlock = new DeviceControlBlock();
        Timeouts = new CommunicationTimeouts();
    }

    public event SerialDataReceivedEventHandler DataReceived
    {
        add => m_Port.DataReceived += value;
        remove => m_Port.DataReceived -= value;
    }

    public string PortName
    {
        get => m_Port.PortName;
        set => m_Port.PortName = value;
    }

    public int BytesWritten { get; private set; }

    public int BytesRead { get; private set; }

    public bool IsOpen => m_Port.IsOpen;

    public int BytesToRead => m_Port.IsOpen ? m_Port.BytesToRead : 0;

    public Collection<byte> InputBufferBytes => new Collection<byte>(m_InputBuffer);

    public CommunicationTimeouts Timeouts { get; set; }

    public DeviceControlBlock DeviceControlBlock { get; set; }

    public LinkType LinkType { get; set; }

    /// <summary>
    /// A local port has no remote address, so there is nothing to reload.
    /// </summary>
    public void ReloadRemoteAddress()
    {
    }

    public static string[] GetPortNames()
    {
        return System.IO.Ports.SerialPort.GetPortNames();
    }

    public static Dictionary<string, string> GetPortNamesWithDescription()
    {
        return GetPortNames().Distinct().ToDictionary(item => item, item => item);
    }

    public byte[] GetInputBuffer()
    {
        return (byte[])m_InputBuffer.Clone();
    }

    public void SetOutputBuffer(byte[] outputBuffer)
    {
        Array.Copy(outputBuffer, 0, m_OutputBuffer, 0, Math.Min(outputBuffer.Length, m_OutputBuffer.Length));
    }

    /// <summary>
    /// Throws PortAlreadyOpenException on an open port and DeviceDoesNotExistException when no
    /// port of that name exists; returns false when the port exists but cannot be opened.
    /// </summary>
    public bool Open()
    {
        if (m_Port.IsOpen)
        {
            throw new PortAlreadyOpenException(Resources.E_PortAlreadyOpen);
        }
        if (!File.Exists(PortName) && !GetPortNames().Contains(PortName))
        {
            throw new DeviceDoesNotExistException();
        }
        try
        {
            m_Port.Open();
        }
        catch (Exception e) when (e is IOException || e is UnauthorizedAccessException)
        {
            return false;
        }
        BytesRead = 0;
        BytesWritten = 0;
        return true;
    }

    /// <summary>
    /// Reads the settings of the open port into DeviceControlBlock; Timeouts are kept as set.
    /// </summary>
    public bool ImportPortProperties()
    {
        DeviceControlBlock dcb = DeviceControlBlock;
        var handshake = m_Port.Handshake;
        bool rtsHandshake = handshake == Handshake.RequestToSend || handshake == Handshake.RequestToSendXOnXOff;
        bool xOnXOff = handshake == Handshake.XOnXOff || handshake == Handshake.RequestToSendXOnXOff;

        dcb.DCBlength = 28;
        dcb.BaudRate = (Baudrate)m_Port.BaudRate;
        dcb.ByteSize = (byte)m_Port.DataBits;
        dcb.Parity = SerialPortConverter.Convert(m_Port.Parity);
        dcb.StopBits = SerialPortConverter.Convert(m_Port.StopBits);
        dcb.DtrControl = SerialPortConverter.ConvertDtr(m_Port.DtrEnable);
        dcb.RtsControl = rtsHandshake ? RtsControl.Handshake : SerialPortConverter.ConvertRts(m_Port.RtsEnable);
        dcb.OutXCtsFlow = rtsHandshake;
        dcb.InX = xOnXOff;
        dcb.OutX = xOnXOff;
        dcb.DiscardNull = m_Port.DiscardNull;
        dcb.Binary = true;
        DeviceControlBlock = dcb;
        return true;
    }

    /// <summary>
    /// Applies DeviceControlBlock to the open port; returns false when the port refuses a value.
    /// </summary>
    public bool SetPortProperties()
    {
        DeviceControlBlock dcb = DeviceControlBlock;
        bool rtsHandshake = dcb.OutXCtsFlow || dcb.RtsControl == RtsControl.Handshake;
        bool xOnXOff = dcb.InX || dcb.OutX;
        try
        {
            m_Port.BaudRate = (int)dcb.BaudRate;
            m_Port.DataBits = dcb.ByteSize;
            m_Port.Parity = SerialPortConverter.Convert(dcb.Parity);
            m_Port.StopBits = SerialPortConverter.Convert(dcb.StopBits);
            m_Port.Handshake = rtsHandshake
                ? (xOnXOff ? Handshake.RequestToSendXOnXOff : Handshake.RequestToSend)
                : (xOnXOff ? Handshake.XOnXOff : Handshake.None);
            m_Port.DiscardNull = dcb.DiscardNull;
            m_Port.ApplySettings();
        }
        catch (Exception e) when (e is ArgumentException || e is IOException)
        {
            return false;
        }
        m_Port.DtrEnable = SerialPortConverter.Convert(dcb.DtrControl);
        m_Port.RtsEnable = SerialPortConverter.Convert(dcb.RtsControl);
        try
        {
            m_Port.ApplyLines();
        }
        catch (IOException)
        {
            // A port without modem control lines (a pseudo-terminal) keeps its data settings.
        }
        return true;
    }

    public bool Purge(bool clearTX, bool clearRX, bool abortTX, bool abortRX)
    {
        m_Port.Discard(clearTX || abortTX, clearRX || abortRX);
        return true;
    }

    public bool Flush()
    {
        m_Port.Flush();
        return true;
    }

    /// <summary>
    /// Reads byte by byte from inputBufferStartIndex until the predicate, given the bytes read in
    /// this call, returns true (result true) or the timeouts run out (result false).
    /// </summary>
    public bool ReadTo(Func<byte[], bool> predicate, int inputBufferStartIndex)
    {
        CheckRead(0, inputBufferStartIndex);
        var count = 0;
        var done = false;
        var stopwatch = Stopwatch.StartNew();
        long total = Timeouts.ReadTotalTimeoutConstant + (long)Timeouts.ReadTotalTimeoutMultiplier * (m_InputBuffer.Length - inputBufferStartIndex);
        while (!done && inputBufferStartIndex + count < m_InputBuffer.Length)
        {
            if (ReadChunk(inputBufferStartIndex + count, 1, count, total - stopwatch.ElapsedMilliseconds) == 0)
            {
                break;
            }
            count++;
            var data = new byte[count];
            Array.Copy(m_InputBuffer, inputBufferStartIndex, data, 0, count);
            done = predicate(data);
        }
        BytesRead = inputBufferStartIndex + count;
        return done;
    }

    /// <summary>
    /// Reads until value (ASCII) has come lines times.
    /// </summary>
    public bool ReadTo(string value, int lines, int inputBufferStartIndex)
    {
        return ReadTo(EndsWith(value, lines), inputBufferStartIndex);
    }

    /// <summary>
    /// The predicate of ReadTo(string, ...), here and in GrpcSerialPortHal.
    /// </summary>
    internal static Func<byte[], bool> EndsWith(string value, int lines)
    {
        var pattern = Encoding.ASCII.GetBytes(value);
        var found = 0;
        return data =>
        {
            if (data.Length >= pattern.Length && data.Skip(data.Length - pattern.Length).SequenceEqual(pattern))
            {
                found++;
            }
            return found >= lines;
        };
    }

    /// <summary>
    /// Reads up to numberOfBytesToRead bytes into the input buffer from inputBufferStartIndex.
    /// BytesRead counts the start offset too; fewer bytes than asked means the timeouts ran out.
    /// </summary>
    public bool Read(int numberOfBytesToRead, int inputBufferStartIndex)
    {
        CheckRead(numberOfBytesToRead, inputBufferStartIndex);
        var count = 0;
        var stopwatch = Stopwatch.StartNew();
        long total = Timeouts.ReadTotalTimeoutConstant + (long)Timeouts.ReadTotalTimeoutMultiplier * numberOfBytesToRead;
        while (count < numberOfBytesToRead)
        {
            var read = ReadChunk(inputBufferStartIndex + count, numberOfBytesToRead - count, count, total - stopwatch.ElapsedMilliseconds);
            if (read == 0)
            {
                break;
            }
            count += read;
        }
        BytesRead = inputBufferStartIndex + count;
        return true;
    }

    public bool Write(int numberOfBytesToWrite)
    {
        if (!m_Port.IsOpen)
        {
            throw new PortClosedException(Resources.E_PortClosed);
        }
        if (numberOfBytesToWrite > m_OutputBuffer.Length)
        {
            throw new ArgumentException(Resources.E_TooManyBytesRequested);
        }
        BytesWritten = 0;
        var total = Timeouts.WriteTotalTimeoutConstant + (long)Timeouts.WriteTotalTimeoutMultiplier * numberOfBytesToWrite;
        try
        {
            m_Port.Write(m_OutputBuffer, 0, numberOfBytesToWrite, total > 0 ? (int)Math.Min(total, int.MaxValue) : -1);
        }
        catch (TimeoutException)
        {
            return false;
        }
        BytesWritten = numberOfBytesToWrite;
        return true;
    }

    /// <summary>
    /// Throws PortClosedException when the port is not open.
    /// </summary>
    public bool Close()
    {
        if (!m_Port.IsOpen)
        {
            throw new PortClosedException(Resources.E_PortClosed);
        }
        m_Port.Close();
        return true;
    }

    public void Dispose()
    {
        Dispose(true);
        GC.SuppressFinalize(this);
    }

    public void Dispose(bool disposing)
    {
        if (disposing)
        {
            m_Port.Dispose();
        }
    }

    private void CheckRead(int numberOfBytesToRead, int inputBufferStartIndex)
    {
        if (!m_Port.IsOpen)
        {
            throw new PortClosedException(Resources.E_PortClosed);
        }
        if (inputBufferStartIndex + numberOfBytesToRead > m_InputBuffer.Length)
        {
            throw new ArgumentException(Resources.E_TooManyBytesRequested, "inputBufferStartIndex + numberOfBytesToRead");
        }
    }

    /// <summary>
    /// One read of at most count bytes; returns 0 when nothing came in time. A zero total with
    /// zero interval waits without limit, as COMMTIMEOUTS do.
    /// </summary>
    private int ReadChunk(int offset, int count, int alreadyRead, long totalLeft)
    {
        long limit = Timeouts.ReadTotalTimeoutConstant + Timeouts.ReadTotalTimeoutMultiplier > 0 ? totalLeft : long.MaxValue;
        if (alreadyRead > 0 && Timeouts.ReadIntervalTimeout > 0)
        {
            limit = Math.Min(limit, Timeouts.ReadIntervalTimeout);
        }
        if (limit <= 0)
        {
            return 0;
        }
        return m_Port.Read(m_InputBuffer, offset, count, limit == long.MaxValue ? -1 : (int)Math.Min(limit, int.MaxValue));
    }
}
