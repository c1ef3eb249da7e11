/*
 * Lets a property grid expand a ControlledDevicesSettingsCollection into its entries while the
 * collection's own text cell stays blank. String conversion of the collection gives an empty
 * string; everything else goes to the base converter.
 */
using System;
using System.ComponentModel;
using System.Globalization;

namespace Telbetor.Devices
{
    /// <summary>
    /// Controlled devices list class converter
    /// </summary>
    public class ControlledDevicesSettingsCollectionConverter : ExpandableObjectConverter
	{
		/// <summary>
		/// Standard ConvertTo
		/// </summary>
		public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
		{
			if(destinationType == typeof(string) && value is ControlledDevicesSettingsCollection)
			{
				return string.Empty;
			}
			return base.ConvertTo(context, culture, value, destinationType);
		}	
	}
}
