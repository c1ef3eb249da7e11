/*
 * Exception with the usual four constructors: none, a message, a message with an inner exception,
 * and serialized data. The parameterless form sets no message of its own, so the base Exception
 * default text applies.
 */
using System;
using System.Runtime.Serialization;
using Telbetor.Properties;

namespace Telbetor.IO.SerialCommunication
{
    [Serializable()]
    public class PortAlreadyOpenException : Exception
    {
        public PortAlreadyOpenException()
        {
        }

        public PortAlreadyOpenException(System.String message)
            : base(message)
        {
        }

        public PortAlreadyOpenException(System.String message, Exception innerException)
            : base(message, innerException)
        {
        }

        protected PortAlreadyOpenException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }
    }
}
