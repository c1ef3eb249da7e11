/*
 * Describes a pattern device by name, serial number and description, and carries its list of
 * DevicePatternParameter entries.
 */
using System;
using System.Collections.Generic;

namespace Telbetor.SF.CommonPrototypes
{
    public class DevicePattern
    {
        public DevicePattern()
        {
            DeviceName = String.Empty;
            SerialNumber = String.Empty;
            Description = String.Empty;
            // -1 marks both ids as not yet assigned.
            PatternDeviceTypeId = -1;
            PatternId = -1;

            PatternParameters = new List<DevicePatternParameter>();
        }

        public String DeviceName { get; set; }
        public String SerialNumber { get; set; }
        public String Description { get; set; }

        public int PatternDeviceTypeId { get; set; }
        public int PatternId { get; set; }

        /// <summary>
        /// The setter is private, so callers fill this list in place rather than replace it.
        /// </summary>
        public List<DevicePatternParameter> PatternParameters { get; private set; }
    }
}
