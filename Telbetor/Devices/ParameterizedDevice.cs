using System;
using System.IO;
using System.Windows.Forms;
using System.Xml;
using System.Xml.Serialization;

using Telbetor.ComponentModel;

namespace Telbetor.Devices
{
    /// <summary>
    /// A device with its own settings, kept as XML in the ComponentsData subdirectory its
    /// ComponentDataStoragePlace attribute names.
    /// </summary>
    public abstract class ParameterizedDevice<TDeviceSettings> : Device where TDeviceSettings : DeviceSettings
    {
        TDeviceSettings m_DeviceSettings;

        /// <summary>
        /// Prepares the initialization parameters first, since the settings created next may read
        /// them.
        /// </summary>
        protected ParameterizedDevice()
        {
            this.PrepareSettingsInitializationParameters();
            this.DeviceSettings = this.CreateSettings();
        }

        /// <summary>
        /// Gets or sets the device settings; the settings are linked back to this device.
        /// </summary>
        public TDeviceSettings DeviceSettings
        {
            get { return this.m_DeviceSettings; }
            set
            {
                this.m_DeviceSettings = value;
                if (value != null)
                    value.Device = this;
            }
        }

        protected abstract TDeviceSettings CreateSettings();

        protected virtual void PrepareSettingsInitializationParameters()
        {
        }

        public abstract string ValidateSettings();

        public abstract bool ApplySettings();

        string SettingsPath
        {
            get
            {
                return Path.Combine(Path.Combine(Path.Combine(Application.StartupPath, "ComponentsData"),
                    ComponentDataStoragePlaceAttribute.GetComponentDataSubdirectoryUniqueName(GetType())), "DeviceSettings.xml");
            }
        }

        /// <summary>
        /// Returns false when no stored settings exist or they cannot be read; the current settings
        /// are then kept.
        /// </summary>
        public virtual bool LoadSettings()
        {
            string path = this.SettingsPath;
            if (!File.Exists(path))
                return false;

            try
            {
                using (var stream = new FileStream(path, FileMode.Open, FileAccess.Read))
                    this.DeviceSettings = (TDeviceSettings)new XmlSerializer(this.DeviceSettings.GetType()).Deserialize(stream);
                return true;
            }
            catch (Exception exception) when (exception is IOException || exception is UnauthorizedAccessException || exception is InvalidOperationException || exception is XmlException)
            {
                return false;
            }
        }

        public virtual bool SaveSettings()
        {
            string path = this.SettingsPath;
            try
            {
                Directory.CreateDirectory(Path.GetDirectoryName(path));
                using (var stream = new FileStream(path, FileMode.Create))
                    new XmlSerializer(this.DeviceSettings.GetType()).Serialize(stream, this.DeviceSettings);
                return true;
            }
            catch (Exception exception) when (exception is IOException || exception is UnauthorizedAccessException || exception is InvalidOperationException)
            {
                return false;
            }
        }
    }
}
