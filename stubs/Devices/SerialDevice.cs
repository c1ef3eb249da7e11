// Base of the serial device stand-ins: reads what the program sends on its end of the line and
// answers each complete request as the device's protocol requires.
namespace Stubs.Devices
{
    public abstract class SerialDevice : IDisposable
    {
        private readonly List<byte> m_Received = new List<byte>();
        private FileStream m_Line;
        private Thread m_Thread;
        private volatile bool m_Stopping;

        /// <summary>
        /// Every request the device answered, as received.
        /// </summary>
        public List<byte[]> Requests { get; } = new List<byte[]>();

        /// <summary>
        /// Opens the device's end of the line and starts answering.
        /// </summary>
        public SerialDevice Start(string port)
        {
            m_Line = new FileStream(port, FileMode.Open, FileAccess.ReadWrite, FileShare.ReadWrite, 1);
            m_Thread = new Thread(Run) { IsBackground = true, Name = GetType().Name };
            m_Thread.Start();
            return this;
        }

        /// <summary>
        /// Looks at the bytes received so far. Returns how many of them form one complete request
        /// (and answers it through Send), or 0 while the request is not complete yet.
        /// </summary>
        protected abstract int Handle(byte[] received);

        protected void Send(params byte[] answer)
        {
            m_Line.Write(answer, 0, answer.Length);
            m_Line.Flush();
        }

        private void Run()
        {
            var buffer = new byte[4096];
            try
            {
                while (!m_Stopping)
                {
                    // At most 50 ms at a time, so that Dispose stops the reader before the line is
                    // closed.
                    if (!LinePoll.Wait(m_Line, 50))
                    {
                        continue;
                    }
                    var n = m_Line.Read(buffer, 0, buffer.Length);
                    if (n <= 0)
                    {
                        Thread.Sleep(5);
                        continue;
                    }
                    m_Received.AddRange(buffer.Take(n));
                    int used;
                    while (m_Received.Count > 0 && (used = Handle(m_Received.ToArray())) > 0)
                    {
                        lock (Requests)
                        {
                            Requests.Add(m_Received.Take(used).ToArray());
                        }
                        m_Received.RemoveRange(0, Math.Min(used, m_Received.Count));
                    }
                }
            }
            catch (IOException)
            {
                // The line was closed.
            }
            catch (ObjectDisposedException)
            {
            }
        }

        public virtual void Dispose()
        {
            m_Stopping = true;
            m_Thread?.Join();
            m_Line?.Dispose();
        }
    }
}
