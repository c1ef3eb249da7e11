/*
 * Exposes one entry of a ControlledDevicesSettingsCollection as a grid property named "#index" and
 * labeled with the owning device's name. Every getter looks the entry up again by index, so the
 * descriptor shows whatever sits at that position at the time it is read. SetValue and ResetValue
 * leave the entry unchanged, although IsReadOnly reports false.
 */
using System;
using System.ComponentModel;
using System.Globalization;

using Telbetor.Devices.Properties;

namespace Telbetor.Devices
{
    /// <summary>
    /// Property descriptor for controlled device settings
    /// </summary>
    public class ControlledDevicesSettingsCollectionPropertyDescriptor : PropertyDescriptor
    {
		/// <summary>
        /// Constructor
        /// </summary>
        public ControlledDevicesSettingsCollectionPropertyDescriptor(ControlledDevicesSettingsCollection collection, int index) : 
			base("#" + index.ToString(CultureInfo.InvariantCulture), null)
        {
            // The index refers to the collection's stored list; for example, index 2 gives the
            // property name "#2".
            this.m_Collection = collection;
            this.m_Index = index;
        }
		
        #region PropertyDescriptor specific

        int m_Index = -1;
        ControlledDevicesSettingsCollection m_Collection;

		/// <summary>
		/// Attributes
		/// </summary>
        public override AttributeCollection Attributes
        {
            get
            {
                // Returns an empty collection, so this descriptor contributes no category, editor
                // or browsing attributes.
                return new AttributeCollection(null);
            }
        }

		/// <summary>
		/// ComponentType
		/// </summary>
        public override Type ComponentType
        {
            get
            {
                return this.m_Collection.GetType();
            }
        }

		/// <summary>
		/// DisplayName
		/// </summary>
        public override string DisplayName
        {
            get
            {
                // The device name is the visible label, while Name stays "#index".
                return this.m_Collection[this.m_Index].Device.Name;
            }
        }

		/// <summary>
		/// Description
		/// </summary>
        public override string Description
        {
            get
            {
                // The resource text is joined directly to the device name, with no separator added
                // here.
                return Resources.C_DeviceSettings +
                    this.m_Collection[this.m_Index].Device.Name;
            }
        }

		/// <summary>
		/// IsReadOnly
		/// </summary>
        public override bool IsReadOnly
        {
            get
            {
                return false;
            }
        }

		/// <summary>
		/// Name
		/// </summary>
        public override string Name
        {
            get { return base.Name; }
        }

		/// <summary>
		/// PropertyType
		/// </summary>
        public override Type PropertyType
        {
            get
            {
                // Reports the entry's runtime type, so the grid uses the converter declared on
                // that type, such as ControlledDeviceSettingsConverter.
                return this.m_Collection[this.m_Index].GetType();
            }
        }

		/// <summary>
		/// ResetValue
		/// </summary>
        public override void ResetValue(object component)
        {

        }

		/// <summary>
		/// GetValue
		/// </summary>
        public override object GetValue(object component)
        {
            // The component argument is ignored; the value always comes from the bound collection.
            return this.m_Collection[this.m_Index];
        }

		/// <summary>
		/// CanResetValue
		/// </summary>
        public override bool CanResetValue(object component)
        {
            return true;
        }

		/// <summary>
		/// ShouldSerializeValue
		/// </summary>
        public override bool ShouldSerializeValue(object component)
        {
            return true;
        }

		/// <summary>
		/// SetValue
		/// </summary>
        public override void SetValue(object component, object value)
        {

        }
        #endregion
    }
}
