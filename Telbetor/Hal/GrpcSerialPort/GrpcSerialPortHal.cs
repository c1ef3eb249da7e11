/*
 * Implements the serial port HAL by forwarding port operations to a remote gRPC SerialPortService
 * at SerialPortHelpers.RemoteAddress on port 5000 over plain HTTP. Each instance takes a
 * process-wide client ID from a static counter and sends it with its requests to identify itself
 * to the server. Data moves through two local byte arrays: Write sends a prefix of the output
 * buffer filled by SetOutputBuffer, while Read and ReadTo copy received bytes into the input
 * buffer exposed by GetInputBuffer and InputBufferBytes. Read, ReadTo and Write check IsOpen with
 * a remote call before doing anything.
 */
using Google.Protobuf;
using Grpc.Core;
using Grpc.Net.Client;
using System.Collections.ObjectModel;
using System.Diagnostics;
using SerialPortGrpc;
using Telbetor.Logic;
using Telbetor.IO.SerialCommunication;
using Telbetor.IO.SerialCommunication.Advanced;
using System;
using System.IO.Ports;
using System.Runtime;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Net.Http;
using System.Threading;
using Telbetor.Hal.MultiPlatform;
using Parity = Telbetor.IO.SerialCommunication.Advanced.Parity;
using StopBits = System.IO.Ports.StopBits;

namespace Telbetor.Hal.GrpcSerialPort
{
    /// <summary>
    /// Owns the channel it creates. Dispose(true) releases that channel and asks the server to drop
    /// this instance's client ID.
    /// </summary>
    public class GrpcSerialPortHal : ISerialPortHal, IDisposable
    {
        #region Fields

        /// <summary>
        /// Runs before the constructor body. Interlocked keeps IDs distinct across threads, and the
        /// first instance gets 1. The static helpers further down send 0 instead.
        /// </summary>
        int _clientID = Interlocked.Increment(ref _portInstances);
        private byte[] m_InputBuffer;
        private byte[] m_OutputBuffer;
        private SerialPortService.SerialPortServiceClient _client;
        private GrpcChannel _channel;

        /// <summary>
        /// In milliseconds. It is the deadline for most single calls and is also added as slack on
        /// top of the configured read timeouts.
        /// </summary>
        private const int _defaultTimeout = 2000;
        private bool _disposed;
        private static int _portInstances = 0;

        #endregion

        #region constructors, destructor
        /// <summary>
        /// Buffer sizes are fixed here: Read and Write reject requests that go beyond them, and
        /// SetOutputBuffer truncates to fit. RemoteAddress is read now, and a later change only
        /// takes effect after ReloadRemoteAddress.
        /// </summary>
        public GrpcSerialPortHal(int inputBufferSize, int outputBufferSize)
        {
            ((ISerialPortHal)this).DeviceControlBlock = new();

            m_InputBuffer = new byte[inputBufferSize];
            m_OutputBuffer = new byte[outputBufferSize];
            ((ISerialPortHal)this).Timeouts = new();
            ReloadRemoteAddress();
        }
        ~GrpcSerialPortHal()
        {
            Dispose(disposing: false);
        }
        #endregion

        #region private methods
        /// <summary>
        /// Each call creates a new HttpClient, and its Timeout bounds every call made on the
        /// channel. The per-call cancellation tokens can end a call sooner; for example, the
        /// instance channel allows 30000 ms while most calls cancel after 2000 ms.
        /// </summary>
        static (GrpcChannelOptions, string) GetConfig(int timeout)
        {
            GrpcChannelOptions options = new GrpcChannelOptions
            {
                HttpClient = new HttpClient(new HttpClientHandler())
                // Set a timeout for gRPC calls
                {
                    Timeout = TimeSpan.FromMilliseconds(timeout)
                }
            };

            // Use http instead of https
            string address = "http://" + SerialPortHelpers.RemoteAddress + ":5000";

            return (options, address);
        }

        public event SerialDataReceivedEventHandler? DataReceived;
        #endregion
        #region ISerialPortHal
        public string PortName { get; set; } = String.Empty;
        public int BytesWritten { get; private set; } // To be set by communication

        public int BytesRead { get; private set; } // To be set by communication

        /// <summary>
        /// Asks the server on every read with a 2000 ms limit. Any failure, including an
        /// unreachable server, reads as closed.
        /// </summary>
        public bool IsOpen
        {
            get
            {
                try
                {
                    var _cts = new CancellationTokenSource(_defaultTimeout);
                    CancellationToken ct = _cts.Token;

                    var result = _client.IsOpen(new Empty { ClientId = _clientID }, cancellationToken: ct);

                    return result.IsOpen;
                }
                catch
                {
                    return false;
                }
            }
        }

        /// <summary>
        /// Wraps the live array without copying it, so bytes stored by a later Read show through.
        /// GetInputBuffer returns a copy instead.
        /// </summary>
        public Collection<byte> InputBufferBytes
        {
            get
            {
                return new Collection<byte>(this.m_InputBuffer);
            }
        }

        public CommunicationTimeouts Timeouts { get; set; }

        public DeviceControlBlock DeviceControlBlock { get; set; }

        public int BytesToRead { get; internal set; }

        public LinkType LinkType { get; set; }
        /// <summary>
        /// Disposes the old channel first, then builds a new channel and client from the current
        /// SerialPortHelpers.RemoteAddress, so later calls go to that address.
        /// </summary>
        public void ReloadRemoteAddress()
        {
            try
            {
                _channel?.Dispose();

                var config = GetConfig(30000);

                _channel = GrpcChannel.ForAddress(config.Item2, config.Item1);

                _client = new SerialPortService.SerialPortServiceClient(_channel);
            }
            catch (Exception ex)
            {

            }
        }
        /// <summary>
        /// Each port name serves as both key and description. Distinct prevents the duplicate-key
        /// exception that ToDictionary would otherwise throw.
        /// </summary>
        public static Dictionary<string, string> GetPortNamesWithDescription()
        {
            return GetPortNames().Distinct().ToDictionary(item => item, item => item);
        }
        public byte[] GetInputBuffer()
        {
            return (byte[])this.m_InputBuffer.Clone();
        }
        /// <summary>
        /// Copies into the start of the output buffer and drops input beyond its length. With an
        /// 8-byte buffer, a 10-byte input keeps its first 8 bytes, and a 3-byte input leaves bytes
        /// 3 to 7 as they were.
        /// </summary>
        public void SetOutputBuffer(byte[] outputBuffer)
        {
            Array.Copy(outputBuffer, 0, m_OutputBuffer, 0, Math.Min(outputBuffer.Length, m_OutputBuffer.Length));
        }
        /// <summary>
        /// Sends PortName and the inactivity timeout, and treats an empty Error string as success.
        /// A cancelled or failed transport call throws instead of returning false.
        /// </summary>
        public bool Open()
        {
            var _ctsObj = new CancellationTokenSource(_defaultTimeout);
            CancellationToken ct = _ctsObj.Token;

            var response = _client.OpenSerialPort(new OpenSerialPortRequest { ClientId = _clientID, PortName = PortName, InactivityTimeout = SerialPortHelpers.RemoteConnectionInactivityTimeout }, cancellationToken: ct);

            if (response.Error != string.Empty)
            {
                return false;
            }

            return true;
        }
        /// <summary>
        /// Fills DeviceControlBlock and Timeouts from the remote port. Parity and stop bits arrive
        /// as enum names and are parsed, so an unknown name throws. Every flow-control and error
        /// flag is forced to false, which is exactly the combination SetPortProperties accepts.
        /// </summary>
        public bool ImportPortProperties()
        {
            DeviceControlBlock dcb = DeviceControlBlock;
            CommunicationTimeouts timeouts = Timeouts;

            var _cts = new CancellationTokenSource(_defaultTimeout);
            CancellationToken ct = _cts.Token;

            PortPropertiesResponse val = _client.GetPortProperties(new Empty { ClientId = _clientID }, cancellationToken: ct);

            dcb.BaudRate = (Baudrate)val.BaudRate;
            dcb.ByteSize = (byte)val.DataBits;
            dcb.DtrControl = SerialPortConverter.ConvertDtr(val.DtrEnable);
            dcb.Parity = (Parity)Enum.Parse(typeof(Parity), val.Parity);
            dcb.RtsControl = SerialPortConverter.ConvertRts(val.RtsEnable);
            dcb.StopBits = SerialPortConverter.Convert((StopBits)Enum.Parse(typeof(StopBits), val.StopBits));
            dcb.AbortOnError = false;
            dcb.Binary = false;
            dcb.DiscardNull = false;
            dcb.DsrSensitivity = false;
            dcb.ErrorChar = false;
            dcb.InX = false;
            dcb.OutX = false;
            dcb.OutXCtsFlow = false;
            dcb.OutXDsrFlow = false;
            dcb.ParityChecking = false;
            dcb.TXContinueOnXoff = false;

            // Only constant timeouts are imported, with multipliers set to zero. A remote
            // ReadTimeout of 500 therefore lets Read run for up to 2500 ms.
            timeouts.ReadIntervalTimeout = 0;
            timeouts.ReadTotalTimeoutConstant = (uint)val.ReadTimeout;
            timeouts.ReadTotalTimeoutMultiplier = 0;
            timeouts.WriteTotalTimeoutConstant = (uint)val.WriteTimeout;
            timeouts.WriteTotalTimeoutMultiplier = 0;

            // Writing the locals back makes the changes stick whether these types are classes or
            // structs.
            DeviceControlBlock = dcb;
            Timeouts = timeouts;

            return true;
        }
        /// <summary>
        /// Contacts the server only when all eleven flags are false; otherwise it throws
        /// NotImplementedException without sending anything. Each timeout sent is constant plus
        /// multiplier, so 500 and 10 give 510 ms.
        /// </summary>
        public bool SetPortProperties()
        {
            DeviceControlBlock val = DeviceControlBlock;

            if (!val.AbortOnError && !val.Binary && !val.DiscardNull && !val.DsrSensitivity && !val.ErrorChar && !val.InX
                        && !val.OutX && !val.OutXCtsFlow && !val.OutXDsrFlow && !val.ParityChecking && !val.TXContinueOnXoff)
            {
                var _cts = new CancellationTokenSource(_defaultTimeout);
                CancellationToken ct = _cts.Token;

                OperationStatus response = _client.SetPortProperties(new SetPortPropertiesRequest
                {
                    BaudRate = (int)DeviceControlBlock.BaudRate,
                    DataBits = DeviceControlBlock.ByteSize,
                    DtrEnable = SerialPortConverter.Convert(DeviceControlBlock.DtrControl),
                    Parity = DeviceControlBlock.Parity.ToString(),
                    RtsEnable = SerialPortConverter.Convert(DeviceControlBlock.RtsControl),
                    StopBits = SerialPortConverter.Convert(DeviceControlBlock.StopBits).ToString(),
                    ReadTimeout = (int)(Timeouts.ReadTotalTimeoutConstant + Timeouts.ReadTotalTimeoutMultiplier),
                    WriteTimeout = (int)(Timeouts.WriteTotalTimeoutConstant + Timeouts.WriteTotalTimeoutMultiplier),
                    ClientId = _clientID
                }, cancellationToken: ct);

                if (response.Error != string.Empty)
                {
                    return false;
                }

                return true;
            }
            throw new NotImplementedException("DeviceControlBlockSettings not implemented on this platform");

        }
        /// <summary>
        /// Returns false when a discard failed, as Flush does. Both calls share one 2000 ms token.
        /// </summary>
        public bool Purge(bool clearTX, bool clearRX, bool abortTX, bool abortRX)
        {
            var _cts = new CancellationTokenSource(_defaultTimeout);
            CancellationToken ct = _cts.Token;

            bool err = false;

            // Clear and abort lead to the same remote discard. When both flags for a direction are
            // false that direction makes no call, so Purge(false, false, false, false) returns
            // true without contacting the server.
            if (clearTX || abortTX)
            {
                OperationStatus response = _client.DiscardOutBuffer(new Empty { ClientId = _clientID }, cancellationToken: ct);
                err |= response.Error != string.Empty;
            }

            if (clearRX || abortRX)
            {
                OperationStatus response = _client.DiscardInBuffer(new Empty { ClientId = _clientID }, cancellationToken: ct);
                err |= response.Error != string.Empty;
            }

            return !err;
        }
        /// <summary>
        /// Discards output and then input, giving each call its own 2000 ms token. Unlike Purge,
        /// both discards are always attempted.
        /// </summary>
        public bool Flush()
        {
            var _cts = new CancellationTokenSource(_defaultTimeout);
            CancellationToken ct = _cts.Token;

            OperationStatus response1 = _client.DiscardOutBuffer(new Empty { ClientId = _clientID }, cancellationToken: ct);

            _cts = new CancellationTokenSource(_defaultTimeout);
            ct = _cts.Token;

            OperationStatus response2 = _client.DiscardInBuffer(new Empty { ClientId = _clientID }, cancellationToken: ct);

            return response1.Error == string.Empty && response2.Error == string.Empty;
        }
        /// <summary>
        /// Fills the input buffer from inputBufferStartIndex, asking the server for the remaining
        /// count after each chunk. The loop ends once every byte has arrived or once the read
        /// timeouts plus 2000 ms have passed. It returns true even when fewer bytes came, so
        /// callers must check BytesRead.
        /// </summary>
        public bool Read(int numberOfBytesToRead, int inputBufferStartIndex)
        {
            if (!IsOpen)
            {
                // Open should be called first.
                throw new PortClosedException(Telbetor.Properties.Resources.E_PortClosed);
            }
            else if (inputBufferStartIndex + numberOfBytesToRead > m_InputBuffer.Length)
            {
                throw new ArgumentException(Telbetor.Properties.Resources.E_TooManyBytesRequested, "inputBufferStartIndex + numberOfBytesToRead");
            }

            var result = new byte[numberOfBytesToRead];

            var stoper = Stopwatch.StartNew();

            var elapsed = stoper.ElapsedMilliseconds;
            var currentlyReadBytes = 0;

            while (currentlyReadBytes < numberOfBytesToRead && (stoper.ElapsedMilliseconds - elapsed) < Timeouts.ReadTotalTimeoutConstant + Timeouts.ReadTotalTimeoutMultiplier + _defaultTimeout)
            {
                // Only a failure whose inner exception is a timeout or cancellation is retried;
                // any other exception leaves Read.
                try
                {
                    // Offset is the number of bytes already received in this call, not a position
                    // in the local buffer.
                    var request = new ReadDataRequest { Offset = currentlyReadBytes, Count = numberOfBytesToRead - currentlyReadBytes, ClientId = _clientID };

                    var _cts = new CancellationTokenSource((int)Timeouts.ReadTotalTimeoutConstant + _defaultTimeout);
                    CancellationToken ct = _cts.Token;

                    // Each chunk goes into the input buffer after the bytes already read.
                    result = _client.ReadData(request, cancellationToken: ct).Data.ToByteArray();
                    Array.Copy(result, 0, m_InputBuffer, inputBufferStartIndex + currentlyReadBytes, result.Length);

                    currentlyReadBytes += result.Length;
                }
                catch (Exception e) when (e.InnerException is TimeoutException || e.InnerException is OperationCanceledException)
                {
                    //gRPC call timed out.
                }
            }

            // Counted from the start of the buffer, not from this call: starting at index 4 and
            // receiving 6 bytes gives 10.
            BytesRead = currentlyReadBytes + inputBufferStartIndex;

            return true;
        }
        /// <summary>
        /// Pulls one byte at a time from inputBufferStartIndex until the predicate, given the bytes
        /// read in this call, returns true, or the read timeout plus 2000 ms runs out (false).
        /// </summary>
        public bool ReadTo(Func<byte[], bool> predicate, int inputBufferStartIndex)
        {
            if (!IsOpen)
            {
                throw new PortClosedException(Telbetor.Properties.Resources.E_PortClosed);
            }

            var currentlyReadBytes = 0;
            var done = false;
            var stoper = Stopwatch.StartNew();

            // Also stops when the input buffer is full, at which point done stays false.
            while (!done && inputBufferStartIndex + currentlyReadBytes < m_InputBuffer.Length && stoper.ElapsedMilliseconds < Timeouts.ReadTotalTimeoutConstant + Timeouts.ReadTotalTimeoutMultiplier + _defaultTimeout)
            {
                try
                {
                    var request = new ReadDataRequest { Offset = currentlyReadBytes, Count = 1, ClientId = _clientID };
                    var _cts = new CancellationTokenSource((int)Timeouts.ReadTotalTimeoutConstant + _defaultTimeout);
                    var data = _client.ReadData(request, cancellationToken: _cts.Token).Data.ToByteArray();
                    // An empty reply retries without counting a byte, still bounded by the
                    // stopwatch.
                    if (data.Length == 0)
                    {
                        continue;
                    }
                    m_InputBuffer[inputBufferStartIndex + currentlyReadBytes] = data[0];
                    currentlyReadBytes++;
                    // The predicate gets a fresh copy of every byte read so far in this call, so
                    // each step costs time in proportion to that count.
                    var received = new byte[currentlyReadBytes];
                    Array.Copy(m_InputBuffer, inputBufferStartIndex, received, 0, currentlyReadBytes);
                    done = predicate(received);
                }
                catch (Exception e) when (e.InnerException is TimeoutException || e.InnerException is OperationCanceledException)
                {
                    //gRPC call timed out.
                }
            }

            BytesRead = currentlyReadBytes + inputBufferStartIndex;
            return done;
        }
        /// <summary>
        /// Reads until value (ASCII) has come lines times.
        /// </summary>
        public bool ReadTo(string value, int lines, int inputBufferStartIndex)
        {
            return ReadTo(SerialPortMultiPlatform.EndsWith(value, lines), inputBufferStartIndex);
        }
        /// <summary>
        /// Sends the first numberOfBytesToWrite bytes of the output buffer in one request.
        /// BytesWritten stays zero until the server replies without an error, and then equals the
        /// full count.
        /// </summary>
        public bool Write(int numberOfBytesToWrite)
        {
            if (!IsOpen)
            {
                // Open should be called first.
                throw new PortClosedException(Telbetor.Properties.Resources.E_PortClosed);
            }
            else if (numberOfBytesToWrite > m_OutputBuffer.Length)
            {
                // Greater than the length of OutputBuffer
                throw new ArgumentException(Telbetor.Properties.Resources.E_TooManyBytesRequested);
            }
            BytesWritten = 0;

            var _cts = new CancellationTokenSource(_defaultTimeout);
            CancellationToken ct = _cts.Token;

            OperationStatus response = _client.Write(new WriteRequest { Data = ByteString.CopyFrom(m_OutputBuffer, 0, numberOfBytesToWrite), ClientId = _clientID }, cancellationToken: ct);

            if (response.Error != string.Empty)
            {
                return false;
            }

            BytesWritten = numberOfBytesToWrite;
            return true;
        }
        /// <summary>
        /// This call passes no cancellation token, so only the HttpClient timeout set in GetConfig
        /// bounds it.
        /// </summary>
        public bool Close()
        {
            OperationStatus response = _client.CloseSerialPort(new CloseSerialPortRequest { ClientId = _clientID });

            if (response.Error != string.Empty)
            {
                return false;
            }

            return true;
        }
        /// <summary>
        /// Uses a short-lived channel and client ID 0, not this instance's ID, and asks the server
        /// to dispose every connection.
        /// </summary>
        public static void DisposeRemoteConnections()
        {
            var config = GetConfig(_defaultTimeout);

            using var channel = GrpcChannel.ForAddress(config.Item2, config.Item1);

            var client = new SerialPortService.SerialPortServiceClient(channel);

            client.DisposeAll(new Empty { ClientId = 0 });
        }

        /// <summary>
        /// Sends the single-client Dispose with ID 0 on a throwaway channel, so it does not carry
        /// any instance's _clientID.
        /// </summary>
        public static void DisposeMyRemoteConnection()
        {
            var config = GetConfig(_defaultTimeout);

            using var channel = GrpcChannel.ForAddress(config.Item2, config.Item1);

            var client = new SerialPortService.SerialPortServiceClient(channel);

            client.Dispose(new Empty { ClientId = 0 });
        }

        /// <summary>
        /// SuppressFinalize runs after cleanup, so the finalizer will not later reach
        /// Dispose(false).
        /// </summary>
        public void Dispose()
        {
            Dispose(disposing: true);
            GC.SuppressFinalize(this);
        }
        /// <summary>
        /// The gRPC client and channel are released only when disposing is true. The finalizer comes
        /// here with false, so it makes no remote call.
        /// </summary>
        public void Dispose(bool disposing)
        {
            // Remote and transport errors here are ignored, and the instance is marked disposed
            // anyway, so a second call does nothing.
            if (disposing && !_disposed)
            {
                var _cts = new CancellationTokenSource(_defaultTimeout);
                CancellationToken ct = _cts.Token;

                try
                {
                    _client?.Dispose(new Empty { ClientId = _clientID }, cancellationToken: ct);
                    _channel?.Dispose();
                }
                catch
                {

                }

                _disposed = true;
            }
        }
        /// <summary>
        /// Opens a new channel for each call. Any failure yields an array holding one empty string
        /// instead of an exception.
        /// </summary>
        public static string[] GetPortNames()
        {
            try
            {
                var config = GetConfig(_defaultTimeout);

                using var channel = GrpcChannel.ForAddress(config.Item2, config.Item1);

                var client = new SerialPortService.SerialPortServiceClient(channel);

                return client.ListAvailableSerialPorts(new Empty { ClientId = 0 }).Ports.ToArray();
            }
            catch (Exception e)
            {
                return [""];
            }
        }
        #endregion
    }
}
