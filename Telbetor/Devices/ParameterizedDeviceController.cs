using System;
using System.IO;
using System.Windows.Forms;
using System.Xml;
using System.Xml.Serialization;

using Telbetor.ComponentModel;

namespace Telbetor.Devices
{
    /// <summary>
    /// A controller with settings of its own type, created with the controller and kept as XML in
    /// the ComponentsData subdirectory its ComponentDataStoragePlace attribute names.
    /// </summary>
    public abstract class ParameterizedDeviceController<TDeviceControllerSettings> : DeviceController
        where TDeviceControllerSettings : DeviceControllerSettings, new()
    {
        protected ParameterizedDeviceController()
        {
            base.ControllerSettings = new TDeviceControllerSettings();
        }

        /// <summary>
        /// Typed view of the settings; reads give null if settings of another type were assigned.
        /// </summary>
        public new TDeviceControllerSettings ControllerSettings
        {
            get { return base.ControllerSettings as TDeviceControllerSettings; }
            set { base.ControllerSettings = value; }
        }

        string SettingsPath
        {
            get
            {
                return Path.Combine(Path.Combine(Path.Combine(Application.StartupPath, "ComponentsData"),
                    ComponentDataStoragePlaceAttribute.GetComponentDataSubdirectoryUniqueName(GetType())), "ControllerSettings.xml");
            }
        }

        /// <summary>
        /// Returns false when no stored settings exist or they cannot be read; the current settings
        /// are then kept.
        /// </summary>
        public override bool LoadSettings()
        {
            string path = this.SettingsPath;
            if (!File.Exists(path))
                return false;

            try
            {
                using (var stream = new FileStream(path, FileMode.Open, FileAccess.Read))
                    this.ControllerSettings = (TDeviceControllerSettings)new XmlSerializer(typeof(TDeviceControllerSettings)).Deserialize(stream);
                return true;
            }
            catch (Exception exception) when (exception is IOException || exception is UnauthorizedAccessException || exception is InvalidOperationException || exception is XmlException)
            {
                return false;
            }
        }

        public override bool SaveSettings()
        {
            string path = this.SettingsPath;
            try
            {
                Directory.CreateDirectory(Path.GetDirectoryName(path));
                using (var stream = new FileStream(path, FileMode.Create))
                    new XmlSerializer(typeof(TDeviceControllerSettings)).Serialize(stream, this.ControllerSettings);
                return true;
            }
            catch (Exception exception) when (exception is IOException || exception is UnauthorizedAccessException || exception is InvalidOperationException)
            {
                return false;
            }
        }
    }
}
