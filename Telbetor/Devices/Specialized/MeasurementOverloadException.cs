using System;
using System.Runtime.Serialization;
using Telbetor.Devices.Communication.Exceptions;
using Telbetor.Devices.Specialized.Properties;

namespace Telbetor.Devices.Specialized;

/// <summary>
/// This exception occurs when test overload was occured.
/// </summary>
[Serializable]
public class MeasurementOverloadException : DeviceBaseException
{
    /// <summary>
    /// Initializes a new instance of the <see cref="MeasurementOverloadException"/> class.
    /// </summary>
    /// <param name="device"> Specifies device which rise exception.</param>
    public MeasurementOverloadException(Device device) : base(device, Resources.E_MeasurementOverload)
    {
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="MeasurementOverloadException"/> class.
    /// </summary>
    /// <param name="device"> Specifies device which rise exception.</param>
    /// <param name="message"> Contains a description of exception.</param>
    public MeasurementOverloadException(Device device, string message) : base(device, message)
    {
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="MeasurementOverloadException"/> class.
    /// </summary>
    /// <param name="device">  Specifies device which rise exception.</param>
    /// <param name="message"> Contains a description of exception.</param>
    /// <param name="innerException"> Contains exception which cause this one.</param>
    public MeasurementOverloadException(Device device, string message, Exception innerException) : base(device,
        message, innerException)
    {
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="MeasurementOverloadException"/> class.
    /// </summary>
    /// <param name="device">  Specifies device which rise exception. </param>
    /// <param name="info">  The <see cref="T:System.Runtime.Serialization.SerializationInfo" /> that holds the serialized object data about the exception being thrown. </param>
    /// <param name="context">  The <see cref="T:System.Runtime.Serialization.StreamingContext" /> that contains contextual information about the source or destination.</param>
    protected MeasurementOverloadException(Device device, SerializationInfo info, StreamingContext context) : base(
        device, info, context)
    {
    }
}
