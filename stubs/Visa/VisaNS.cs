// Stand-in for National Instruments VISA .NET (NationalInstruments.VisaNS), which is not served
// here. It is the instrument bus: an instrument is a responder registered under its resource name
// with VisaBus.Connect; it gets every command string written to the session and returns the reply
// the instrument would put in its output queue (or null for none). Opening a resource that has no
// responder throws, as the real open does. Only the members the project calls are here.

using System.Collections.Concurrent;
using System.Text;
using System.Text.RegularExpressions;

namespace NationalInstruments.VisaNS
{
    /// <summary>
    /// The instruments on the bus, by resource name (for example "USB0::0x1AB1::0x04CE::DS1ZA1::INSTR").
    /// </summary>
    public static class VisaBus
    {
        private static readonly ConcurrentDictionary<string, Func<string, string>> s_Instruments =
            new ConcurrentDictionary<string, Func<string, string>>(StringComparer.OrdinalIgnoreCase);

        /// <summary>
        /// Plugs in an instrument: responder gets each command and returns the reply, or null.
        /// </summary>
        public static void Connect(string resourceName, Func<string, string> responder) => s_Instruments[resourceName] = responder;

        public static void Disconnect(string resourceName) => s_Instruments.TryRemove(resourceName, out _);

        internal static Func<string, string> Find(string resourceName)
        {
            s_Instruments.TryGetValue(resourceName ?? string.Empty, out Func<string, string> responder);
            return responder;
        }

        internal static IEnumerable<string> Names => s_Instruments.Keys;
    }

    public class VisaException : Exception
    {
        public VisaException(string message) : base(message)
        {
        }
    }

    [Flags]
    public enum StatusByteFlags
    {
        /// <summary> The output queue holds a reply (IEEE 488.2 MAV bit). </summary>
        MessageAvailable = 16
    }

    public enum MessageBasedSessionEventType
    {
        ServiceRequest
    }

    public enum EventMechanism
    {
        Queue
    }

    public sealed class ResourceManager
    {
        private static readonly ResourceManager s_Local = new ResourceManager();

        public static ResourceManager GetLocalManager() => s_Local;

        public MessageBasedSession Open(string resourceName)
        {
            Func<string, string> responder = VisaBus.Find(resourceName)
                ?? throw new VisaException($"VI_ERROR_RSRC_NFOUND: insufficient location information or the resource '{resourceName}' is not present in the system.");
            return new MessageBasedSession(resourceName, responder);
        }

        /// <summary>
        /// VISA expression: '?' any one character, '*' and '+' repeat what precedes, (a|b) alternatives.
        /// </summary>
        public string[] FindResources(string expression)
        {
            var pattern = new StringBuilder("^");
            foreach (char c in expression)
            {
                pattern.Append(c == '?' ? "." : "*+()|[]".IndexOf(c) >= 0 ? c.ToString() : Regex.Escape(c.ToString()));
            }

            var regex = new Regex(pattern.Append('$').ToString(), RegexOptions.IgnoreCase);
            return VisaBus.Names.Where(n => regex.IsMatch(n)).OrderBy(n => n, StringComparer.Ordinal).ToArray();
        }
    }

    /// <summary>
    /// Session to one instrument; replies wait in its output queue until read.
    /// </summary>
    public class MessageBasedSession : IDisposable
    {
        private readonly Func<string, string> m_Responder;
        private readonly Queue<string> m_Output = new Queue<string>();
        private bool m_Disposed;

        internal MessageBasedSession(string resourceName, Func<string, string> responder)
        {
            ResourceName = resourceName;
            m_Responder = responder;
        }

        public string ResourceName { get; }

        public int Timeout { get; set; } = 2000;

        public int DefaultBufferSize { get; set; } = 4096;

        public void Write(string command)
        {
            CheckOpen();
            string reply = m_Responder(command);
            if (reply != null)
            {
                m_Output.Enqueue(reply);
            }
        }

        /// <summary>
        /// Writes a binary block, one character per byte (Latin-1), as ReadByteArray reads one.
        /// </summary>
        public void Write(byte[] data) => Write(Encoding.GetEncoding(28591).GetString(data));

        public string ReadString()
        {
            CheckOpen();
            if (m_Output.Count == 0)
            {
                throw new VisaException($"VI_ERROR_TMO: timeout expired ({Timeout} ms) before operation completed.");
            }

            return m_Output.Dequeue();
        }

        public string Query(string command)
        {
            Write(command);
            return ReadString();
        }

        /// <summary>
        /// The reply as bytes, one byte per character (binary blocks are carried as Latin-1 text).
        /// </summary>
        public byte[] ReadByteArray() => Encoding.GetEncoding(28591).GetBytes(ReadString());

        public StatusByteFlags ReadStatusByte()
        {
            CheckOpen();
            return m_Output.Count > 0 ? StatusByteFlags.MessageAvailable : 0;
        }

        public void EnableEvent(MessageBasedSessionEventType eventType, EventMechanism mechanism) => CheckOpen();

        /// <summary>
        /// The stand-in instrument has finished as soon as it was told to start, so the service
        /// request is already there.
        /// </summary>
        public void WaitOnEvent(MessageBasedSessionEventType eventType, int timeout) => CheckOpen();

        public void Dispose() => m_Disposed = true;

        private void CheckOpen()
        {
            if (m_Disposed)
            {
                throw new ObjectDisposedException(ResourceName);
            }
        }
    }
}
