/*
 * Event data carrying the session that raised a close-application signal and its message; the
 * public constructor chains to a private empty one.
 */
using System;

namespace Telbetor.SF
{
    public class SessionSignalCloseApplicationEventArgs : EventArgs
    {
        public SessionSignalCloseApplicationEventArgs(Session eventSourceSession, string message)
            : this()
        {
            Message = message;
            EventSourceSession = eventSourceSession;
        }
        private SessionSignalCloseApplicationEventArgs()
        {
        }

        public Session EventSourceSession { get; set; }
        
        public string Message { get; set; }
    }
}
