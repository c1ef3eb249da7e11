/*
 * Base settings for a device, linked to its owner, that shape the property list a grid sees. Both
 * GetProperties overloads take the base list and drop each property whose current value is null,
 * or is an object with no properties of its own. They then move the first property whose declared
 * type derives from DeviceControllerSettings to the end, so it appears last.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Xml.Serialization;

using Telbetor.ComponentModel;

namespace Telbetor.Devices
{
	/// <summary>
	/// Settings class for a device
	/// </summary>
    public abstract class DeviceSettings : GlobalizedPropertiesContainer, ICustomTypeDescriptor
    {
		/// <summary>
		/// Sets the settings of the device to its default values
		/// </summary>
		public abstract void SetDefault();

        /// <summary>
        /// Gets or sets the owner device
        /// </summary>
        [Browsable(false)]
        [XmlIgnore]
        public Device Device
        {
            get;
            set;
        }

        #region ICustomTypeDescriptor members

        /// <summary>
        /// Gets the properties of the device settings, ordering them for settings internal controller visible last
        /// </summary>
        public PropertyDescriptorCollection GetProperties(Attribute[] attributes)
        {
            bool putSpecialPropertyToEnd = false;
            List<PropertyDescriptor> tmpProperties = new List<PropertyDescriptor>();
            foreach (PropertyDescriptor apd in base.GetProperties(attributes))
            {
                // Reads each value to decide visibility, so every property getter runs on each
                // query.
                object tmpValue = apd.GetValue(this);
                if (tmpValue != null)
                {
                    // Value types always pass, so an int property is kept; a class value passes
                    // only if it exposes properties.
                    if (TypeDescriptor.GetProperties(tmpValue).Count > 0 || !tmpValue.GetType().IsClass)
                        tmpProperties.Add(apd);
                }
            }

            // Only one property moves: the flag ends the loop after the first move, which also
            // keeps the moved item from being examined again at the end.
            for (int index = 0; index < tmpProperties.Count && !putSpecialPropertyToEnd; index++)
            {
                // IsSubclassOf is false for DeviceControllerSettings itself, so only properties
                // declared with a derived type are moved.
                if (tmpProperties[index].PropertyType.IsSubclassOf(typeof(DeviceControllerSettings)))
                {
                    PropertyDescriptor settingsProperty = tmpProperties[index];
                    tmpProperties.RemoveAt(index);
                    tmpProperties.Add(settingsProperty);
                    putSpecialPropertyToEnd = true;
                }
            }

            return new PropertyDescriptorCollection(tmpProperties.ToArray());
        }

        /// <summary>
        /// Gets the properties of the device settings, ordering them for settings internal controller visible last
        /// </summary>
        public PropertyDescriptorCollection GetProperties()
        {
            bool putSpecialPropertyToEnd = false;
            List<PropertyDescriptor> tmpProperties = new List<PropertyDescriptor>();
            // Same filtering and reordering as the overload above, but the base list is taken
            // without an attribute filter.
            foreach (PropertyDescriptor apd in base.GetProperties())
            {
                object tmpValue = apd.GetValue(this);
                if (tmpValue != null)
                {
                    if (TypeDescriptor.GetProperties(tmpValue).Count > 0 || !tmpValue.GetType().IsClass)
                        tmpProperties.Add(apd);
                }
            }

            for (int index = 0; index < tmpProperties.Count && !putSpecialPropertyToEnd; index++)
            {
                if (tmpProperties[index].PropertyType.IsSubclassOf(typeof(DeviceControllerSettings)))
                {
                    PropertyDescriptor settingsProperty = tmpProperties[index];
                    tmpProperties.RemoveAt(index);
                    tmpProperties.Add(settingsProperty);
                    putSpecialPropertyToEnd = true;
                }
            }

            return new PropertyDescriptorCollection(tmpProperties.ToArray());
        }

        #endregion
    }
}
