/*
 * Exception with the usual four constructors. Unlike HidCommunicationClosedException, the
 * parameterless one sets no message of its own, so the base Exception default text applies. The
 * protected constructor restores the exception from serialized data.
 */
using System;
using System.Runtime.Serialization;

namespace Telbetor.IO.HidCommunication
{
    [Serializable()]
    public class HidCommunicationAlreadyOpenException : Exception
    {
        public HidCommunicationAlreadyOpenException()
        {
        }

        public HidCommunicationAlreadyOpenException(System.String message)
            : base(message)
        {
        }

        public HidCommunicationAlreadyOpenException(System.String message, Exception innerException)
            : base(message, innerException)
        {
        }

        protected HidCommunicationAlreadyOpenException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }
    }
}
