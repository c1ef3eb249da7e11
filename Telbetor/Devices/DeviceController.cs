using System.Drawing;

namespace Telbetor.Devices
{
    /// <summary>
    /// Base for the interchangeable controllers of a ControlledDevice; the device creates it
    /// through a public parameterless constructor.
    /// </summary>
    public abstract class DeviceController
    {
		/// <summary>
		/// Loads the device controller settings
		/// </summary>
        public abstract bool LoadSettings();
		
		/// <summary>
		/// Saves the device controller settings
		/// </summary>
        public abstract bool SaveSettings();
		
		/// <summary>
		/// Validates settings
		/// </summary>
        public abstract string ValidateSettings();
		
		/// <summary>
		/// Applies the device controller settings
		/// </summary>
        public abstract bool ApplySettings();
		
		/// <summary>
		/// Opens access to the device controller
		/// </summary>
        public abstract bool OpenAccess(IDeviceControllerUserInterface userInterface);
		
	    /// <summary>
		/// Closes access to the device controller
		/// </summary>
        public abstract bool CloseAccess(IDeviceControllerUserInterface userInterface);

        /// <summary>
        /// Gets the schema image.
        /// </summary>
        public Image SchemaImage
        {
            get;
            set;
        }

        /// <summary>
        /// Gets the device associated with this controller.
        /// </summary>
        public virtual ControlledDevice Device
        {
            // Set by ControlledDevice.Controller when this controller is assigned.
            get;
            set;
        }

        /// <summary>
        /// Gets the user interface bound to the controller.
        /// </summary>
        protected IDeviceControllerUserInterface UserInterface
        {
            set;
            get;
        }

        /// <summary>
        /// Gets if the settings are visible or not
        /// </summary>
        /// <remarks>
        /// See ControlledDevicesSettingsCollection.GetVisibleDevicesSettings
        /// </remarks>
        public ControllerVisibleSettingsTypes ControllerVisibleSettingsType { get; set; }

        /// <summary>
        /// Gets the controller settings
        /// </summary>
        public virtual DeviceControllerSettings ControllerSettings
        {
            // Virtual so a controller can supply its own settings type; ControlledDevice shares
            // this object with its settings.
            get;
            set;
        }
    }
}
