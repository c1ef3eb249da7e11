// Controllers in the device parts name the attribute and its values without importing Telbetor.SF.
global using DeviceControllerOpenAccessTime = Telbetor.SF.DeviceControllerOpenAccessTime;
global using DeviceControllerOpenAccessTimeAttribute = Telbetor.SF.DeviceControllerOpenAccessTimeAttribute;
using System;

namespace Telbetor.SF
{
    /// <summary>
    /// Marks a controller class with a DeviceControllerOpenAccessTime value. AttributeUsage allows
    /// at most one per class, and the value can be given positionally or through the time named
    /// argument.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class)]
    public sealed class DeviceControllerOpenAccessTimeAttribute : Attribute
    {
        DeviceControllerOpenAccessTime m_DeviceControllerOpenAccessTime;
        public DeviceControllerOpenAccessTimeAttribute(DeviceControllerOpenAccessTime deviceControllerOpenAccessTime)
        {
            this.m_DeviceControllerOpenAccessTime = deviceControllerOpenAccessTime;
        }

        /// <summary>
        /// Without an argument, the value is None.
        /// </summary>
        public DeviceControllerOpenAccessTimeAttribute()
        {
            this.m_DeviceControllerOpenAccessTime = DeviceControllerOpenAccessTime.None;
        }

        public DeviceControllerOpenAccessTime DeviceControllerOpenAccessTime
        {
            get { return this.m_DeviceControllerOpenAccessTime; }
        }

        /// <summary>
        /// The same value, set as a named argument: [DeviceControllerOpenAccessTime(time = ...)].
        /// </summary>
        public DeviceControllerOpenAccessTime time
        {
            // Reads and writes the same field as DeviceControllerOpenAccessTime, so both
            // properties always report the same value.
            get { return this.m_DeviceControllerOpenAccessTime; }
            set { this.m_DeviceControllerOpenAccessTime = value; }
        }

        /// <summary>
        /// Returns the value of the attribute applied directly to the given member, or None when it
        /// is absent; inherit is false, so an attribute on a base class is not found.
        /// </summary>
        public static DeviceControllerOpenAccessTime GetOpenAccessTime(System.Reflection.MemberInfo type)
        {
            bool getOpenAccessTime = false;
            object[] tmpAttributes = type.GetCustomAttributes(typeof(SF.DeviceControllerOpenAccessTimeAttribute), false);
            DeviceControllerOpenAccessTime openAccessTime = DeviceControllerOpenAccessTime.None;

            SF.DeviceControllerOpenAccessTimeAttribute attribTest;

            // Stops at the first attribute found; the as check skips anything that is not this
            // attribute type.
            for (int index = 0; !getOpenAccessTime && index < tmpAttributes.Length; index++)
            {
                attribTest = tmpAttributes[index] as SF.DeviceControllerOpenAccessTimeAttribute;
                if (attribTest != null)
                {
                    getOpenAccessTime = true;
                    openAccessTime = attribTest.DeviceControllerOpenAccessTime;
                }
            }

            return openAccessTime;
        }
    }
}
