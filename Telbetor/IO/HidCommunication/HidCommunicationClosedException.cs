/*
 * Exception whose parameterless constructor takes its message from the E_HidClosed resource. The
 * string overloads carry a caller's message and an optional inner exception, and the protected
 * constructor restores the exception from serialization data.
 */
using System;
using System.Runtime.Serialization;
using Telbetor.Properties;

namespace Telbetor.IO.HidCommunication
{
    [Serializable()]
    public class HidCommunicationClosedException : Exception
    {
        public HidCommunicationClosedException() : base(Resources.E_HidClosed)
        {
        }

        public HidCommunicationClosedException(System.String message)
            : base(message)
        {
        }

        public HidCommunicationClosedException(System.String message, Exception innerException)
            : base(message, innerException)
        {
        }

        protected HidCommunicationClosedException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }
    }
}
