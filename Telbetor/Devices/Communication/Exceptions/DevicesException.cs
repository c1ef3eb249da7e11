/*
 * Defines the error types that device communication code throws. Most derive from
 * DeviceBaseException and take the failing Device as their first constructor argument. They pass
 * it on together with a message, an optional inner exception or serialization data. Each of these
 * has a one-argument constructor that fills the message from a resource string, so a caller that
 * needs no custom text passes only the device. RpeErrorException derives straight from Exception
 * and carries no device. Four plain exceptions carry neither a device nor any message text of
 * their own.
 */
using System;
using System.Runtime.Serialization;
using Telbetor.Devices.Properties;

namespace Telbetor.Devices.Communication.Exceptions
{
    /// <summary>
    /// Its four constructors set the pattern the other device-bound types repeat: default resource
    /// text, caller text, caller text plus cause, and serialization data, each with the Device
    /// passed first.
    /// </summary>
    [Serializable]
    public class MemoryWriteErrorException : DeviceBaseException
    {
        /// <summary>
        /// Used when no custom text is needed; the string from the Devices resources becomes the
        /// message.
        /// </summary>
        public MemoryWriteErrorException(Device device) : base(device, Devices.Properties.Resources.E_MemmoryWriteErrorException)
        {
        }

        /// <summary>
        /// Caller-supplied text takes the place of the resource string, and the device is still
        /// attached.
        /// </summary>
        public MemoryWriteErrorException(Device device, string message) : base(device, message)
        {
        }

        /// <summary>
        /// Forwards the underlying failure together with the message so the base type can keep it
        /// as the cause.
        /// </summary>
        public MemoryWriteErrorException(Device device, string message, Exception innerException) : base(device, message, innerException)
        {
        }

        protected MemoryWriteErrorException(Device device, SerializationInfo info, StreamingContext context) : base(device, info, context)
        {
        }
    }

    /// <summary>
    /// Not marked serializable and built without arguments, so it carries no device and no message
    /// of its own. Its Message is the default text of System.Exception, and handlers can tell it
    /// apart only by its type.
    /// </summary>
    public class NoMainsException : Exception
    {
        public NoMainsException()
        {
        }
    }

    /// <summary>
    /// Same four-constructor shape as MemoryWriteErrorException, with its default text taken from
    /// the Devices resources.
    /// </summary>
    [Serializable]
    public class NoPeOrDeviceDamagedException : DeviceBaseException
    {
        public NoPeOrDeviceDamagedException(Device device) : base(device, Devices.Properties.Resources.E_NoPeOrDeviceDamaged)
        {
        }

        public NoPeOrDeviceDamagedException(Device device, string message) : base(device, message)
        {
        }

        public NoPeOrDeviceDamagedException(Device device, string message, Exception innerException) : base(device, message, innerException)
        {
        }

        protected NoPeOrDeviceDamagedException(Device device, SerializationInfo info, StreamingContext context) : base(device, info, context)
        {
        }
    }

    /// <summary>
    /// Raised when a device does not answer. Its default text is read from the Telbetor.Properties
    /// resources, not from Devices.Properties.
    /// </summary>
    [Serializable]
    public class NoResponseException : DeviceBaseException
    {
        public NoResponseException(Device device) : base(device, Telbetor.Properties.Resources.E_NoResponse)
        {
        }

        public NoResponseException(Device device, string message) : base(device, message)
        {
        }

        public NoResponseException(Device device, string message, Exception innerException) : base(device, message, innerException)
        {
        }

        public NoResponseException(Device device, SerializationInfo info, StreamingContext context) : base(device, info, context)
        {
        }
    }

    /// <summary>
    /// Its serialization constructor is public, where most of the device-bound types in this file
    /// make it protected.
    /// </summary>
    [Serializable]
    public class OneWireErrorException : DeviceBaseException
    {
        public OneWireErrorException(Device device) : base(device, Devices.Properties.Resources.E_OneWireErrorException)
        {
        }

        public OneWireErrorException(Device device, string message) : base(device, message)
        {
        }

        public OneWireErrorException(Device device, string message, Exception innerException) : base(device, message, innerException)
        {
        }

        public OneWireErrorException(Device device, SerializationInfo info, StreamingContext context) : base(device, info, context)
        {
        }
    }

    [Serializable]
    public class OperationCanceledByUserException : DeviceBaseException
    {
        /// <summary>
        /// Unlike most types here, the default text for this error is read from the
        /// Telbetor.Properties resources and not from Devices.Properties.
        /// </summary>
        public OperationCanceledByUserException(Device device) : base(device, Telbetor.Properties.Resources.E_OperationCancelledByUser)
        {
        }

        public OperationCanceledByUserException(Device device, string message) : base(device, message)
        {
        }

        public OperationCanceledByUserException(Device device, string message, Exception innerException) : base(device, message, innerException)
        {
        }

        protected OperationCanceledByUserException(Device device, SerializationInfo info, StreamingContext context) : base(device, info, context)
        {
        }
    }

    [Serializable]
    public class ProgramErrorException : DeviceBaseException
    {
        public ProgramErrorException(Device device) : base(device, Devices.Properties.Resources.E_ProgramErrorException)
        {
        }

        public ProgramErrorException(Device device, string message) : base(device, message)
        {
        }

        public ProgramErrorException(Device device, string message, Exception innerException) : base(device, message, innerException)
        {
        }

        protected ProgramErrorException(Device device, SerializationInfo info, StreamingContext context) : base(device, info, context)
        {
        }
    }

    /// <summary>
    /// The device passed in is the one that raises the error; the type has no field of its own
    /// naming which device is missing.
    /// </summary>
    [Serializable]
    public class RequiredDeviceMissingExceptions : DeviceBaseException
    {
        public RequiredDeviceMissingExceptions(Device device) : base(device, Devices.Properties.Resources.E_RequiredDeviceMissing)
        {
        }

        public RequiredDeviceMissingExceptions(Device device, string message) : base(device, message)
        {
        }

        public RequiredDeviceMissingExceptions(Device device, string message, Exception innerException) : base(device, message, innerException)
        {
        }

        protected RequiredDeviceMissingExceptions(Device device, SerializationInfo info, StreamingContext context) : base(device, info, context)
        {
        }
    }

    /// <summary>
    /// Serializable but derived directly from Exception, so unlike its neighbours it cannot carry a
    /// Device. Its constructors mirror the standard Exception set.
    /// </summary>
    [Serializable]
    public class RpeErrorException : Exception
    {
        public RpeErrorException() : base(Devices.Properties.Resources.E_RpeErrorException)
        {
        }

        public RpeErrorException(string message) : base(message)
        {
        }

        public RpeErrorException(string message, Exception innerException) : base(message, innerException)
        {
        }

        /// <summary>
        /// The standard serialization constructor, with no device, matching the Exception base it
        /// forwards to.
        /// </summary>
        protected RpeErrorException(SerializationInfo info, StreamingContext context) : base(info, context)
        {
        }
    }

    /// <summary>
    /// Takes no arguments, like NoMainsException, so only its type tells a handler what went wrong.
    /// </summary>
    public class ShortCircuitWireException : Exception
    {
        public ShortCircuitWireException()
        {
        }
    }

    [Serializable]
    public class StabilisationErrorException : DeviceBaseException
    {
        public StabilisationErrorException(Device device) : base(device, Devices.Properties.Resources.E_StabilisationError)
        {
        }

        public StabilisationErrorException(Device device, string message) : base(device, message)
        {
        }

        public StabilisationErrorException(Device device, string message, Exception innerException) : base(device, message, innerException)
        {
        }

        protected StabilisationErrorException(Device device, SerializationInfo info, StreamingContext context) : base(device, info, context)
        {
        }
    }

    [Serializable]
    public class SupplyErrorException : DeviceBaseException
    {
        public SupplyErrorException(Device device) : base(device, Devices.Properties.Resources.E_SupplyErrorException)
        {
        }

        public SupplyErrorException(Device device, string message) : base(device, message)
        {
        }

        public SupplyErrorException(Device device, string message, Exception innerException) : base(device, message, innerException)
        {
        }

        protected SupplyErrorException(Device device, SerializationInfo info, StreamingContext context) : base(device, info, context)
        {
        }
    }

    /// <summary>
    /// Another exception without arguments; catch it by type, since its message is the generic
    /// Exception text.
    /// </summary>
    public class ThermalProtectionException : Exception
    {
        public ThermalProtectionException()
        {
        }
    }

    /// <summary>
    /// Default message comes from Telbetor.Properties E_IncorrectValue.
    /// </summary>
    [Serializable]
    public class ValueIncorrectException : DeviceBaseException
    {
        public ValueIncorrectException(Device device) : base(device, Telbetor.Properties.Resources.E_IncorrectValue)
        {
        }

        public ValueIncorrectException(Device device, string message) : base(device, message)
        {
        }

        public ValueIncorrectException(Device device, string message, Exception innerException) : base(device, message, innerException)
        {
        }

        protected ValueIncorrectException(Device device, SerializationInfo info, StreamingContext context) : base(device, info, context)
        {
        }
    }

    /// <summary>
    /// Takes no arguments like the other plain exceptions here, so no device is attached.
    /// </summary>
    public class VoltageOnConnectorsException : Exception
    {
        public VoltageOnConnectorsException()
        {
        }
    }

} // namespace Telbetor.Devices.Communication.Exceptions
