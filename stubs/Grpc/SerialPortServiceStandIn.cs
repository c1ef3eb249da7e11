// Stand-in for the remote serial-port service: each client id holds one serial line of this
// machine, opened as its device file; the settings are kept and reported back as the client set them.
using System.Collections.Concurrent;
using Google.Protobuf;
using Grpc.Core;
using Stubs.Devices;

namespace SerialPortGrpc
{
    [BindServiceMethod(typeof(SerialPortService), nameof(SerialPortService.BindService))]
    public class SerialPortServiceStandIn
    {
        private readonly ConcurrentDictionary<int, Line> m_Lines = new ConcurrentDictionary<int, Line>();

        public virtual Task<ListAvailableSerialPortsResponse> ListAvailableSerialPorts(Empty request, ServerCallContext context)
        {
            var response = new ListAvailableSerialPortsResponse();
            // The serial devices that the program lists on Linux (links made there to a socat pty too).
            response.Ports.AddRange(new[] { "ttyS*", "ttyUSB*", "ttyACM*" }.SelectMany(pattern => Directory.GetFiles("/dev", pattern)).Where(File.Exists).OrderBy(x => x));
            return Task.FromResult(response);
        }

        public virtual Task<OperationStatus> OpenSerialPort(OpenSerialPortRequest request, ServerCallContext context)
        {
            if (m_Lines.ContainsKey(request.ClientId))
            {
                return Status("Port already open");
            }
            if (!File.Exists(request.PortName))
            {
                return Status("No such port: " + request.PortName);
            }
            m_Lines[request.ClientId] = new Line(request.PortName);
            return Status(string.Empty);
        }

        public virtual Task<OperationStatus> CloseSerialPort(CloseSerialPortRequest request, ServerCallContext context) => Close(request.ClientId);

        public virtual Task<OperationStatus> Dispose(Empty request, ServerCallContext context) => Close(request.ClientId);

        public virtual Task<OperationStatus> DisposeAll(Empty request, ServerCallContext context)
        {
            foreach (var id in m_Lines.Keys)
            {
                Close(id);
            }
            return Status(string.Empty);
        }

        public virtual Task<IsOpenResponse> IsOpen(Empty request, ServerCallContext context) => Task.FromResult(new IsOpenResponse { IsOpen = m_Lines.ContainsKey(request.ClientId) });

        public virtual Task<OperationStatus> SetPortProperties(SetPortPropertiesRequest request, ServerCallContext context)
        {
            return With(request.ClientId, line => line.Properties = new PortPropertiesResponse
            {
                BaudRate = request.BaudRate, DataBits = request.DataBits, DtrEnable = request.DtrEnable, Parity = request.Parity, RtsEnable = request.RtsEnable,
                StopBits = request.StopBits, ReadTimeout = request.ReadTimeout, WriteTimeout = request.WriteTimeout, ClientId = request.ClientId
            });
        }

        public virtual Task<PortPropertiesResponse> GetPortProperties(Empty request, ServerCallContext context)
        {
            return Task.FromResult(Find(request.ClientId).Properties);
        }

        /// <summary>
        /// WriteTimeout and the line settings are not applied: the bytes go straight to the device
        /// file at once.
        /// </summary>
        public virtual Task<OperationStatus> Write(WriteRequest request, ServerCallContext context) => With(request.ClientId, line => line.Write(request.Data.ToByteArray()));

        public virtual Task<ReadDataResponse> ReadData(ReadDataRequest request, ServerCallContext context)
        {
            var data = Find(request.ClientId).Read(request.Count);
            return Task.FromResult(new ReadDataResponse { Data = ByteString.CopyFrom(data), ClientId = request.ClientId });
        }

        /// <summary>
        /// Clears only the bytes the reader thread has already queued; bytes still waiting in the
        /// device file arrive later.
        /// </summary>
        public virtual Task<OperationStatus> DiscardInBuffer(Empty request, ServerCallContext context) => With(request.ClientId, line => { while (line.Received.TryTake(out _)) { } });

        /// <summary>
        /// Only checks that the line is open: there is no output buffer here, since each Write is
        /// flushed before it returns.
        /// </summary>
        public virtual Task<OperationStatus> DiscardOutBuffer(Empty request, ServerCallContext context) => With(request.ClientId, line => { });

        private Task<OperationStatus> Close(int clientId)
        {
            if (!m_Lines.TryRemove(clientId, out var line))
            {
                return Status("Port not open");
            }
            line.Dispose();
            return Status(string.Empty);
        }

        private Task<OperationStatus> With(int clientId, Action<Line> action)
        {
            if (!m_Lines.TryGetValue(clientId, out var line))
            {
                return Status("Port not open");
            }
            action(line);
            return Status(string.Empty);
        }

        private Line Find(int clientId)
        {
            return m_Lines.TryGetValue(clientId, out var line) ? line : throw new RpcException(new Status(StatusCode.FailedPrecondition, "Port not open"));
        }

        private static Task<OperationStatus> Status(string error) => Task.FromResult(new OperationStatus { Status = error.Length == 0 ? "OK" : "Error", Error = error });

        /// <summary>
        /// One open line: a reader thread gathers what comes; a read waits at most the read timeout
        /// for the first byte and returns what has come, up to the count asked.
        /// </summary>
        private sealed class Line : IDisposable
        {
            private readonly FileStream m_Stream;
            private readonly Thread m_Reader;
            private volatile bool m_Closing;

            public Line(string portName)
            {
                m_Stream = new FileStream(portName, FileMode.Open, FileAccess.ReadWrite, FileShare.ReadWrite, 1);
                m_Reader = new Thread(Receive) { IsBackground = true };
                m_Reader.Start();
            }

            public BlockingCollection<byte> Received { get; } = new BlockingCollection<byte>();

            public PortPropertiesResponse Properties { get; set; } = new PortPropertiesResponse { BaudRate = 9600, DataBits = 8, Parity = "NoParity", StopBits = "One", ReadTimeout = -1, WriteTimeout = -1 };

            public void Write(byte[] data)
            {
                m_Stream.Write(data, 0, data.Length);
                m_Stream.Flush();
            }

            public byte[] Read(int count)
            {
                var data = new List<byte>();
                if (Received.TryTake(out var first, Properties.ReadTimeout))
                {
                    data.Add(first);
                    while (data.Count < count && Received.TryTake(out var next))
                    {
                        data.Add(next);
                    }
                }
                return data.ToArray();
            }

            private void Receive()
            {
                var buffer = new byte[256];
                try
                {
                    int n = 1;
                    while (!m_Closing && n > 0)
                    {
                        // At most 50 ms at a time, so that Dispose stops the reader: one left blocked
                        // in Read would take the first bytes of the next client of the same port.
                        if (!LinePoll.Wait(m_Stream, 50))
                        {
                            continue;
                        }
                        n = m_Stream.Read(buffer, 0, buffer.Length);
                        foreach (var b in buffer.Take(n))
                        {
                            Received.Add(b);
                        }
                    }
                }
                catch (Exception e) when (e is IOException || e is ObjectDisposedException)
                {
                }
            }

            public void Dispose()
            {
                m_Closing = true;
                m_Reader.Join();
                m_Stream.Dispose();
            }
        }
    }
}
