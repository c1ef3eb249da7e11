/*
 * Exception that SerialPort.CheckOpen throws, with the E_PortClosed resource text, before purging,
 * flushing, or importing or setting properties on a closed port. Its parameterless constructor
 * sets no message of its own.
 */
using System;
using System.Runtime.Serialization;
using Telbetor.Properties;

namespace Telbetor.IO.SerialCommunication
{
    [Serializable()]
    public class PortClosedException : Exception
    {
        public PortClosedException()
        {
        }

        public PortClosedException(System.String message)
            : base(message)
        {
        }

        public PortClosedException(System.String message, Exception innerException)
            : base(message, innerException)
        {
        }

        protected PortClosedException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }
    }
}
