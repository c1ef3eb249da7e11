using System;

namespace Telbetor.Devices
{
    /// <summary>
    /// EventArgs used when the controller changed
    /// </summary>
    public class DeviceControllerChangedEventArgs : EventArgs
    {
        /// <summary>
        /// Constructor
        /// </summary>
        public DeviceControllerChangedEventArgs(DeviceController deviceController)
        {
            // The property name is kept as written; callers use this spelling.
            this.DeviceCotroller = deviceController;
        }

        /// <summary>
        /// Gets the device controller
        /// </summary>
        public DeviceController DeviceCotroller
        {
            get;
            set;
        }
    }
}
