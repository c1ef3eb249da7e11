using System;

namespace Telbetor.Devices
{
    /// <summary>
    /// Contains the device information obtained in the controller opening procedure
    /// </summary>
    public class DeviceDiscoveryResult
    {
        /// <summary>
        /// Constructor
        /// </summary>
        public DeviceDiscoveryResult()
        {
            this.DeviceName = string.Empty;
            this.ErrorMessage = string.Empty;
            this.SerialNumber = string.Empty;
            this.SoftwareVersion = string.Empty;
            this.SoftwareTagVersion = string.Empty;
            this.HardwareVersion = string.Empty;
            this.OperationResult = false;
            // 0 maps to the unclassified name in DeviceTypesConverter.
            this.DeviceTypeId = 0;
        }

        /// <summary>
        /// Gets or sets the device name
        /// </summary>
        public string DeviceName { get; set; }

        /// <summary>
        /// Gets or sets the device type
        /// </summary>
        public UInt32 DeviceTypeId { get; set; }

        /// <summary>
        /// Gets or sets the device serial number
        /// </summary>
        public string SerialNumber { get; set; }

        /// <summary>
        /// Gets or sets the device software version
        /// </summary>
        public string SoftwareVersion { get; set; }

        /// <summary>
        /// Gets or sets the device software tag version
        /// </summary>
        public string SoftwareTagVersion { get; set; }

        /// <summary>
        /// Gets or sets the device hardware version
        /// </summary>
        public string HardwareVersion { get; set; }

        /// <summary>
        /// Gets or sets the device operation result
        /// </summary>
        public Boolean OperationResult { get; set; }

        /// <summary>
        /// Gets or sets the error message returned in the device opening procedure
        /// </summary>
        public string ErrorMessage { get; set; }
    }
}
