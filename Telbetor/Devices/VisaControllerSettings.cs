/*
 * Holds the VISA resource path that the controller opens. SetDefault picks the first GPIB, USB or
 * TCPIP instrument resource reported by the local VISA manager, or clears the path when none is
 * found or the search fails.
 */
using JetBrains.Annotations;

using System;
using System.ComponentModel;

using NationalInstruments.VisaNS;

using Telbetor.ComponentModel;
using Telbetor.Devices.Properties;

namespace Telbetor.Devices
{
    [PublicAPI, RefreshProperties(RefreshProperties.All)]
    public class VisaControllerSettings : DeviceControllerSettings
    {
        /// <summary>
        /// Starts empty, so ValidateSettings reports that no VISA resource is selected until a path
        /// is set.
        /// </summary>
        private string m_VisaIdentityPath = string.Empty;

        /// <summary>
        /// Ресурс устройства.
        /// </summary>
        [GlobalizedProperty(nameof(Resources.C_VisaIdentityPath), nameof(Resources.C_VisaIdentityPathDesc), nameof(Resources.C_CategoryDevices))]
        [TypeConverter(typeof(VisaIdentityPathConverter))]
        [RefreshProperties(RefreshProperties.All)]
        public string VisaIdentityPath
        {
            get => m_VisaIdentityPath;
            set => m_VisaIdentityPath = value;
        }

        public override void SetDefault()
        {
            string[] availabelResources;

            try
            {
                availabelResources = ResourceManager.GetLocalManager().FindResources("(GPIB|USB|TCPIP)?*INSTR");
            }
            catch (Exception)
            {
                // Any failure of the search is treated like finding no resources.
                availabelResources = new string[] { };
            }

            if (availabelResources.Length != 0)
            {
                // The first entry in the order FindResources returned them.
                m_VisaIdentityPath = availabelResources[0];
            }
            else
            {
                m_VisaIdentityPath = string.Empty;
            }
        }

        public VisaControllerSettings()
        {
        }
    }
}
