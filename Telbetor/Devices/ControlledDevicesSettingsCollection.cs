using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;

namespace Telbetor.Devices
{
    /// <summary>
    /// Collection of controlled device settings in order to use the list editor
    /// </summary>
    public class ControlledDevicesSettingsCollection : ICustomTypeDescriptor, IEnumerable
    {
		/// <summary>
        /// Constructor
        /// </summary>
        public ControlledDevicesSettingsCollection()
        {
            this.m_DevicesSettings = new List<ControlledDeviceSettings>();
        }
		
        /// <summary>
        /// Gets the devices settings collection
        /// </summary>
        public ControlledDeviceSettings this[int index]
        {
            get { return this.m_DevicesSettings[index]; }
        }
		
        /// <summary>
        /// Adds a settings class
        /// </summary>
        public void Add(ControlledDeviceSettings deviceSettings)
        {
            this.m_DevicesSettings.Add(deviceSettings);
        }
		
        /// <summary>
        /// Remove a settings class
        /// </summary>
        public void Remove(ControlledDeviceSettings deviceSettings)
        {
            this.m_DevicesSettings.Remove(deviceSettings);
        }

        List<ControlledDeviceSettings> m_DevicesSettings;

        #region ICustomTypeDescriptor Members

		/// <summary>
		/// GetAttributes
		/// </summary>
        public AttributeCollection GetAttributes()
        {
            return TypeDescriptor.GetAttributes(this, true);
        }
		
		/// <summary>
		/// GetClassName
		/// </summary>
        public string GetClassName()
        {
            return TypeDescriptor.GetClassName(this, true);
        }
		
		/// <summary>
		/// GetComponentName
		/// </summary>
        public string GetComponentName()
        {
            return TypeDescriptor.GetComponentName(this, true);
        }
		
		/// <summary>
		/// GetConverter
		/// </summary>
        public TypeConverter GetConverter()
        {
            return TypeDescriptor.GetConverter(this, true);
        }
		
		/// <summary>
		/// GetDefaultEvent
		/// </summary>
        public EventDescriptor GetDefaultEvent()
        {
            return TypeDescriptor.GetDefaultEvent(this, true);
        }
		
		/// <summary>
		/// GetDefaultProperty
		/// </summary>
        public PropertyDescriptor GetDefaultProperty()
        {
            return TypeDescriptor.GetDefaultProperty(this, true);
        }
		
		/// <summary>
		/// GetEditor
		/// </summary>
        public object GetEditor(Type editorBaseType)
        {
            return TypeDescriptor.GetEditor(this, editorBaseType, true);
        }
		
		/// <summary>
		/// GetEvents
		/// </summary>
        public EventDescriptorCollection GetEvents(Attribute[] attributes)
        {
            return TypeDescriptor.GetEvents(this, attributes, true);
        }
		
		/// <summary>
		/// GetEvents
		/// </summary>
        public EventDescriptorCollection GetEvents()
        {
            return TypeDescriptor.GetEvents(this, true);
        }

		/// <summary>
		/// GetPropertyOwner
		/// </summary>
        public object GetPropertyOwner(PropertyDescriptor pd)
        {
            return this;
        }

		/// <summary>
		/// GetProperties
		/// </summary>
        public PropertyDescriptorCollection GetProperties(Attribute[] attributes)
        {
            return this.GetProperties();
        }

		/// <summary>
		/// GetProperties
		/// </summary>
        public PropertyDescriptorCollection GetProperties()
        {
            PropertyDescriptorCollection tmpCollection = new PropertyDescriptorCollection(null);

            // Hidden entries get no descriptor but stay in the stored list.
            List<ControlledDeviceSettings> visibleSettings = this.GetVisibleDevicesSettings();
            for (int index = 0; index < visibleSettings.Count; index++)
            {
                // One descriptor per visible entry; descriptors read the collection by its stored
                // index, so they stay valid only while its order is unchanged.
                ControlledDevicesSettingsCollectionPropertyDescriptor propDescriptor =
                    new ControlledDevicesSettingsCollectionPropertyDescriptor(this, this.m_DevicesSettings.IndexOf(visibleSettings[index]));

                tmpCollection.Add(propDescriptor);
            }
            return tmpCollection;
        }

        /// <summary>
        /// Filter controller settings that must remain visible if another controller settings object must not appear
        /// </summary>
        public List<ControlledDeviceSettings> GetVisibleDevicesSettings()
        {
            // A copy, so the removals below leave this collection itself unchanged.
            List<ControlledDeviceSettings> tmpSettings = new List<ControlledDeviceSettings>(this.m_DevicesSettings);
            // When any controller asks to hide the others, only HideOthers and NeverHide entries
            // remain. Every entry needs a device with a controller here.
            if (this.m_DevicesSettings.Any(item => ((item.Device as ControlledDevice).Controller.ControllerVisibleSettingsType == ControllerVisibleSettingsTypes.HideOthers)))
            {
                ControlledDeviceSettings[] tmp =
                    this.m_DevicesSettings.Where(item => ((item.Device as ControlledDevice).Controller.ControllerVisibleSettingsType != ControllerVisibleSettingsTypes.HideOthers)
                        && ((item.Device as ControlledDevice).Controller.ControllerVisibleSettingsType != ControllerVisibleSettingsTypes.NeverHide)).ToArray();

                foreach (ControlledDeviceSettings aController in tmp)
                    tmpSettings.Remove(aController);
            }

            return tmpSettings;
        }

        #endregion

        #region IEnumerable Members

		/// <summary>
		/// GetEnumerator
		/// </summary>
        public IEnumerator GetEnumerator()
        {
            return this.m_DevicesSettings.GetEnumerator();
        }

        #endregion
    }
}
