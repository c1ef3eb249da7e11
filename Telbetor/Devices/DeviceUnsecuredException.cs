/*
 * Exception for a device reported as unsecured, with the standard constructor set plus one that
 * appends the device's name to the resource message.
 */
using System;
using System.Globalization;
using System.Runtime.Serialization;

using Telbetor.Devices.Properties;

namespace Telbetor.Devices
{
    [Serializable]
    public class DeviceUnsecuredException : Exception
    {
        public DeviceUnsecuredException() : base(Resources.E_DeviceUnsecured) { }
        /// <summary>
        /// The message reads "{resource text} - [{device name}]".
        /// </summary>
        public DeviceUnsecuredException(Device device) : base(string.Format(CultureInfo.InvariantCulture, "{0} - [{1}]", Resources.E_DeviceUnsecured,
            device.Name))
        { }
        public DeviceUnsecuredException(string message) : base(message) { }
        public DeviceUnsecuredException(string message, Exception innerException) : base(message, innerException) { }
        /// <summary>
        /// Serialization constructor used when a serialized instance is rebuilt.
        /// </summary>
        protected DeviceUnsecuredException(
          SerializationInfo info,
          StreamingContext context) : base(info, context) { }
    }
}
