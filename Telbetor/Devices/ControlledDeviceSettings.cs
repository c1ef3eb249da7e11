/*
 * Holds a controlled device's choice of controller and exposes it to a property grid. The stored
 * identifier is the persisted value, while the name and controller settings are computed through
 * the owning ControlledDevice. Writing the identifier calls the device's ApplySettings, which
 * re-creates the controller, so name edits, SetDefault and identifier assignments all switch the
 * live controller. GetControllerUniqueIdentifier is the read path the device uses when it creates
 * its controller.
 */
using System;
using System.ComponentModel;

using Telbetor.ComponentModel;

namespace Telbetor.Devices
{
    [TypeConverter(typeof(ControlledDeviceSettingsConverter))]
    [RefreshProperties(RefreshProperties.All)]
    public class ControlledDeviceSettings : DeviceSettings
    {
        /// <summary>
        /// Gets or sets the controlled device
        /// </summary>
        [Browsable(false)]
        [System.Xml.Serialization.XmlIgnore]
        public new ControlledDevice Device
        {
            // Returns null when the base Device is not a ControlledDevice.
            get { return base.Device as ControlledDevice; }
            set { base.Device = value; }
        }

        string m_ControllerUniqueIdentifier = string.Empty;

        /// <summary>
        /// Gets or sets the unique identifier of the device controller.
        /// </summary>
        [Browsable(false)]
        [RefreshProperties(RefreshProperties.All)]
        public string ControllerUniqueIdentifier
        {
            get { return this.m_ControllerUniqueIdentifier; }
            set
            {
                // Stored before ApplySettings runs, because the device reads it back through
                // GetControllerUniqueIdentifier to pick the new controller.
                this.m_ControllerUniqueIdentifier = value;
                if (this.Device != null)
                    this.Device.ApplySettings();
            }
        }

        /// <summary>
        /// Gets or sets the name of the new device controller.
        /// </summary>
        [System.Xml.Serialization.XmlIgnore]
        [GlobalizedProperty("C_DeviceController", "C_DeviceControllerDesc", "C_CategoryDevices")]
        [RefreshProperties(RefreshProperties.All)]
        [TypeConverter(typeof(ControllerNameConverter))]
        public string ControllerUniqueName
        {
            get { return this.Device.GetControllerName(this.Device.Controller.GetType()); }
            set
            {
                int controllerIndex = this.Device.GetControllerIndex(value);

                // An unknown name falls back to the first accessible controller:
                // GetControllerIndex returns -1, so index 0 is used.
                Type controllerType = this.Device.AccessibleControllers[controllerIndex > -1 ? controllerIndex : 0];
                if (controllerType != null)
                    this.ControllerUniqueIdentifier = this.Device.GetControllerIdentifier(controllerType);
            }
        }

        /// <summary>
        /// Gets or sets the controller settings.
        /// </summary>
        [System.Xml.Serialization.XmlIgnore]
        [TypeConverter(typeof(DeviceControllerSettingsConverter))]
        [GlobalizedProperty("C_ControllerSettings", "C_ControllerSettingsDesc", "C_CategoryDevices")]
        [RefreshProperties(RefreshProperties.All)]
        public DeviceControllerSettings ControllerSettings
        {
            get { return this.Device.Controller.ControllerSettings; }
            set { this.Device.Controller.ControllerSettings = value; }
        }
		
		/// <summary>
        /// Sets the controlled device settings to default
        /// </summary>
        public override void SetDefault()
        {
            ControlledDevice device = this.Device;
            // With no accessible controllers, nothing changes.
            if (device.AccessibleControllers.Count > 0)
            {
                int index = 0;
                for (int position = 0; position < device.AccessibleControllers.Count; position++)
                {
                    // Picks the first controller whose type name contains "Manual" or "None"
                    // (case-sensitive), or else the first one; for example, [SerialMeter,
                    // ManualMeter] picks index 1.
                    if (device.AccessibleControllers[position].Name.Contains("Manual") || device.AccessibleControllers[position].Name.Contains("None"))
                    {
                        index = position;
                        break;
                    }
                }

                this.ControllerUniqueIdentifier = device.GetControllerIdentifier(device.AccessibleControllers[index]);
                // Runs after the identifier assignment has re-created the controller, so the
                // defaults go to the new controller's settings.
                device.Controller.ControllerSettings.SetDefault();
            }
        }

        internal string GetControllerUniqueIdentifier()
        {
            // An empty identifier is filled with the first accessible controller's identifier and
            // kept. This writes the field rather than the property, because the property setter
            // calls ApplySettings, which comes back here.
            if (this.m_ControllerUniqueIdentifier.Length == 0 && this.Device.AccessibleControllers.Count > 0)
                this.m_ControllerUniqueIdentifier = this.Device.GetControllerIdentifier(this.Device.AccessibleControllers[0]);

            return this.m_ControllerUniqueIdentifier;
        }
    }
}
