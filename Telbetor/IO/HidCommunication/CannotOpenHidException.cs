/*
 * Exception whose parameterless constructor takes its message from the E_CannotOpenHid resource.
 * The string overloads carry a caller's message and an optional inner exception, and the protected
 * constructor rebuilds the exception from serialization data.
 */
using System;
using System.Runtime.Serialization;
using Telbetor.Properties;

namespace Telbetor.IO.HidCommunication
{
    [Serializable()]
    public class CannotOpenHidException : Exception
    {
        public CannotOpenHidException() : base(Resources.E_CannotOpenHid)
        {
        }

        public CannotOpenHidException(System.String message)
            : base(message)
        {
        }

        public CannotOpenHidException(System.String message, Exception innerException)
            : base(message, innerException)
        {
        }

        protected CannotOpenHidException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }
    }
}
