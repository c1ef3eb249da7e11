/*
 * Lets a property grid expand a ControlledDeviceSettings object while its collapsed text cell
 * stays blank. Conversions to string give an empty string, and all other conversions are left to
 * ExpandableObjectConverter.
 */
using System;
using System.ComponentModel;
using System.Globalization;

namespace Telbetor.Devices
{
    /// <summary>
    /// Converter class for ControlledDeviceSettings
    /// </summary>
    public class ControlledDeviceSettingsConverter : ExpandableObjectConverter
    {
		/// <summary>
		/// Standard ConvertTo
		/// </summary>
		public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
		{
			if(destinationType == typeof(string) && value is ControlledDeviceSettings)
			{
				return string.Empty;
			}
			return base.ConvertTo(context, culture, value, destinationType);
		}
    }
}
