/*
 * Exception whose parameterless constructor uses the E_PortOperationError resource text. The other
 * constructors take a caller's message, a message with an inner exception, or serialized data
 * during deserialization.
 */
using System;
using System.Runtime.Serialization;
using Telbetor.Properties;

namespace Telbetor.IO.SerialCommunication
{
    [Serializable()]
    public class PortOperationException : Exception
    {
        public PortOperationException() : base(Resources.E_PortOperationError)
        {
        }

        public PortOperationException(System.String message)
            : base(message)
        {
        }

        public PortOperationException(System.String message, Exception innerException)
            : base(message, innerException)
        {
        }

        protected PortOperationException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }
    }
}
