/*
 * Serializable device exception for an incorrect answer. Its default message is E_AnswerIncorrect
 * from the Resources class of Telbetor.Properties, not Telbetor.Devices.Properties as in the
 * sibling exceptions. The other constructors forward a message, an inner exception or
 * serialization data along with the Device.
 */
using Telbetor.Properties;
using System;
using System.Runtime.Serialization;

namespace Telbetor.Devices.Communication.Exceptions;

[Serializable]
public class AnswerIncorrectException : DeviceBaseException
{
    public AnswerIncorrectException(Device device)
        : base(device, Resources.E_AnswerIncorrect)
    {
    }

    public AnswerIncorrectException(Device device, string message)
        : base(device, message)
    {
    }

    public AnswerIncorrectException(Device device, string message, Exception innerException)
        : base(device, message, innerException)
    {
    }

    protected AnswerIncorrectException(Device device, SerializationInfo info, StreamingContext context)
        : base(device, info, context)
    {
    }
}
