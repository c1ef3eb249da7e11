/*
 * Bundles a controlled device with a meter's name, version, logo and icon so they can be handed
 * around as one object. The constructor sets every field, and the public getters read them back
 * unchanged. The private setters are the only other way to change the values, and nothing shown
 * calls them.
 */
using Telbetor.Devices;
using Telbetor.ComponentModel;
using SerialPortDeviceUpgradeToolTemplate.Utilities;
using System.Resources;
using System.Drawing;

namespace SerialPortDeviceUpgradeToolTemplate.Container
{
    public class UpgradeContainer
    {
		private ParameterizedControlledDevice<ControlledDeviceSettings> m_Device;
        private string m_MeterName;
        private string m_MeterVersion;
        private Bitmap m_MeterLogo;
        private Icon m_MeterIcon;

        /// <summary>
        /// No argument is checked, so a null passed here is stored and later returned as null by
        /// the matching property.
        /// </summary>
        public UpgradeContainer(ParameterizedControlledDevice<ControlledDeviceSettings> device, string meterName, string meterVersion, Bitmap meterLogo, Icon meterIcon)
		{
            m_Device = device;
            m_MeterIcon = meterIcon;
            m_MeterLogo = meterLogo;
            m_MeterVersion = meterVersion;
            m_MeterName = meterName;
        }

        public string MeterName
        {
            get { return m_MeterName; }
            private set { m_MeterName = value; }
        }

        public string MeterVersion
        {
            get { return m_MeterVersion; }
            private set { m_MeterVersion = value; }
        }

        public Bitmap MeterLogo
        {
            get { return m_MeterLogo; }
            private set { m_MeterLogo = value; }
        }       

        public Icon MeterIcon
        {
            get { return m_MeterIcon; }
            private set { m_MeterIcon = value; }
        }

        /// <summary>
        /// Returns the same device reference given to the constructor, so every holder of this
        /// container works on one shared device instance.
        /// </summary>
        public ParameterizedControlledDevice<ControlledDeviceSettings> Device
        {
            get { return m_Device; }
            private set { m_Device = value; }
        }
    }
}
