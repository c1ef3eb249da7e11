/*
 * Lets a property grid expand a controller's settings under
 * ControlledDeviceSettings.ControllerSettings, while the collapsed cell shows an empty string.
 * Expansion is offered only when the context instance is a ControlledDeviceSettings whose
 * controller settings type exposes at least one property.
 */
using System;
using System.ComponentModel;
using System.Globalization;

namespace Telbetor.Devices
{
    /// <summary>
    /// Converter for DeviceControllerSettings class
    /// </summary>
    public class DeviceControllerSettingsConverter : ExpandableObjectConverter
    {
		/// <summary>
		/// ConvertTo
		/// </summary>
		public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
        {
            DeviceControllerSettings dcs = value as DeviceControllerSettings;
            if(destinationType == typeof(string) && dcs != null)
            {
                return string.Empty;
            }
            return base.ConvertTo(context, culture, value, destinationType);
        }

		/// <summary>
		/// GetPropertiesSupported
		/// </summary>
        public override bool GetPropertiesSupported(ITypeDescriptorContext context)
        {
            ControlledDeviceSettings settings = context.Instance as ControlledDeviceSettings;
			if(settings != null)
            {
                // Counts the properties of the runtime settings type; for example, a settings
                // class with no public properties gives 0, and no expand arrow appears.
                if (TypeDescriptor.GetProperties(settings.ControllerSettings.GetType()).Count > 0)
                {
                    return true;
                }
				return false;
            }

            return false;
        }
    }
}
