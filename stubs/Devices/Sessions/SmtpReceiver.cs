// Stand-in for the mail server the informer's MailSender sends through: a small SMTP receiver on
// loopback that takes one connection, accepts one message (or refuses its recipients with 550
// when asked to) and keeps the envelope and the message text.
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;

namespace Stubs.Devices.Sessions
{
    public sealed class SmtpReceiver : IDisposable
    {
        private readonly TcpListener m_Listener = new TcpListener(IPAddress.Loopback, 0);
        private readonly Thread m_Thread;

        public SmtpReceiver(bool refuseRecipients = false)
        {
            RefuseRecipients = refuseRecipients;
            m_Listener.Start();
            m_Thread = new Thread(Serve) { IsBackground = true, Name = nameof(SmtpReceiver) };
            m_Thread.Start();
        }

        public int Port => ((IPEndPoint)m_Listener.LocalEndpoint).Port;

        public bool RefuseRecipients { get; }

        public string From { get; private set; }

        public List<string> Recipients { get; } = new List<string>();

        /// <summary> The message as received after DATA (headers and body), dot-stuffing undone. </summary>
        public string Message { get; private set; }

        /// <summary> Set when the session has ended. </summary>
        public ManualResetEventSlim Done { get; } = new ManualResetEventSlim();

        private void Serve()
        {
            try
            {
                // Accepts one connection only; a later client gets no greeting, where a mail
                // server serves each one.
                using (var client = m_Listener.AcceptTcpClient())
                using (var stream = client.GetStream())
                {
                    var reader = new StreamReader(stream, Encoding.ASCII);
                    var writer = new StreamWriter(stream, Encoding.ASCII) { NewLine = "\r\n", AutoFlush = true };
                    writer.WriteLine("220 localhost SMTP stand-in");
                    string line;
                    while ((line = reader.ReadLine()) != null)
                    {
                        var verb = line.Split(' ')[0].ToUpperInvariant();
                        // Commands may come in any order and RSET clears nothing; an SMTP server
                        // refuses DATA without recipients and clears the envelope on RSET.
                        if (verb == "EHLO" || verb == "HELO") writer.WriteLine("250 localhost");
                        else if (verb == "MAIL") { From = Address(line); writer.WriteLine("250 OK"); }
                        else if (verb == "RCPT" && RefuseRecipients) writer.WriteLine("550 No such user");
                        else if (verb == "RCPT") { Recipients.Add(Address(line)); writer.WriteLine("250 OK"); }
                        else if (verb == "DATA") { writer.WriteLine("354 End data with <CR><LF>.<CR><LF>"); Message = ReadData(reader); writer.WriteLine("250 OK queued"); }
                        else if (verb == "QUIT") { writer.WriteLine("221 Bye"); break; }
                        else if (verb == "RSET" || verb == "NOOP") writer.WriteLine("250 OK");
                        else writer.WriteLine("502 Command not implemented");
                    }
                }
            }
            catch (IOException)
            {
            }
            catch (SocketException)
            {
            }
            finally
            {
                Done.Set();
            }
        }

        private static string Address(string line) => line.Substring(line.IndexOf(':') + 1).Trim().Trim('<', '>');

        private static string ReadData(StreamReader reader)
        {
            var data = new StringBuilder();
            string line;
            while ((line = reader.ReadLine()) != null && line != ".")
            {
                // Drops a leading dot only from lines that start with two dots; SMTP drops it from
                // any line that starts with a dot and has more after it.
                data.Append(line.StartsWith("..") ? line.Substring(1) : line).Append("\r\n");
            }
            return data.ToString();
        }

        public void Dispose()
        {
            m_Listener.Stop();
            Done.Dispose();
        }
    }
}
