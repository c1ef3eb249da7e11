using Telbetor.Devices;


namespace Telbetor.SF
{
    /// <summary>
    /// Describes a session for parameterized devices.
    /// </summary>
    public abstract class DevicesParameterizedSession<TDevicesSessionSettings> : DevicesSession
                                                                                 where TDevicesSessionSettings : DevicesParameterizedSessionSettings, new()
    {

        protected DevicesParameterizedSession()
            : base()
        { }

        public new TDevicesSessionSettings Settings
        {
            get
            {
                // Returns null when the base settings object is not a TDevicesSessionSettings, so
                // callers must not assume a value.
                return base.Settings as TDevicesSessionSettings;
            }

            set
            {
                base.Settings = value;
            }
        }

        /// <summary>
        /// Overrides <see cref="Telbetor.SF.Session.ApplicationSettingsChangeNeeded()"/> method.
        /// </summary>
        public override void ApplicationSettingsChangeNeeded()
        {
            // Closing the session releases every device controller before application settings
            // change.
            CloseSession();
        }

        /// <summary>
        /// Overrides CloseSession method.
        /// </summary>
        public override void CloseSession()
        {
            // Each controller's access is closed before the base session closes, while
            // UserInterface is still available to pass in.
            foreach (ControlledDevice device in Devices)
                device.Controller.CloseAccess(UserInterface);

            base.CloseSession();
        }

        /// <summary>
        /// Overrides the metod to load device controller settings.
        /// </summary>
        public override bool LoadSettings()
        {
            // load configuration setting, described in *.config file
            bool result = base.LoadSettings();

            // load device controller settings
            if (result)
                foreach (ControlledDevice device in Devices)
                    if (!device.LoadSettings())
                    {
                        result = false;
                        break;
                    }
            return result;
        }

        /// <summary>
        /// Overrides the metod to save device settings.
        /// </summary>
        public override bool SaveSettings()
        {
            // save configuration setting, described in *.config file
            bool result = base.SaveSettings();

            // save device controller settings
            foreach (ControlledDevice device in Devices)
                device.SaveSettings();            // we are allowed to continue some operations
                                                  // even if some settings writing fails

            return result;
        }

        /// <summary>
        /// Overrides SettingsCanceled method.
        /// </summary>
        public override bool SettingsCanceled()
        {
            // Cancelling the settings reports whether the session is prepared again.
            return SessionPrepared();
        }

        /// <summary>
        /// Overrides session method to create settings of appropriate (<see cref="TDevicesSessionSettings"/>) 
        /// type.
        /// </summary>
        public override void CreateSettings()
        {
            Settings = new TDevicesSessionSettings();
        }

        /// <summary>
        /// Overrides method to apply current settings to all session devices (<see cref="Telbetor.Devices.ParameterizedDevice"/>).
        /// </summary>
        protected override void ApplySettings()
        {
            for (int index = 0; index < this.Devices.Count; index++)
            {
                // Devices and DevicesFunctionalitySettings are matched by position, so both must
                // hold the same device order and count; a shorter collection throws here.
                this.Devices[index].DeviceSettings = Settings.DevicesFunctionalitySettings[index];
                this.Devices[index].ApplySettings();
            }
        }
    }// class
}// namespace
