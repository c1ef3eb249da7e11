/*
 * Exception that SerialPort.RestartPort throws when reopening the port or applying its properties
 * fails. The parameterless constructor uses the E_InvalidPortSettings resource text, and the
 * others take a message, an inner exception or serialized data.
 */
using System;
using System.Runtime.Serialization;
using Telbetor.Properties;

namespace Telbetor.IO.SerialCommunication
{
    [Serializable()]
    public class InvalidPortSettingsException : Exception
    {
        public InvalidPortSettingsException() : base(Resources.E_InvalidPortSettings)
        {
        }

        public InvalidPortSettingsException(System.String message)
            : base(message)
        {
        }

        public InvalidPortSettingsException(System.String message, Exception innerException)
            : base(message, innerException)
        {
        }

        protected InvalidPortSettingsException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }
    }
}
