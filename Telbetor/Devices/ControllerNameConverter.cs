/*
 * Supplies the drop-down list for ControlledDeviceSettings.ControllerUniqueName: one display name
 * per accessible controller, in the device's order. The list is exclusive, so free text is not
 * accepted. Names come from the virtual GetControllerName, while the setter maps a chosen name
 * back through GetControllerIndex.
 */
using System;
using System.ComponentModel;

namespace Telbetor.Devices
{
    /// <summary>
    /// Converter for device switch name
    /// </summary>
    public class ControllerNameConverter : StringConverter
    {

        #region TypeConverter specific

		/// <summary>
		/// GetStandardValuesExclusive
		/// </summary>
        public override bool GetStandardValuesExclusive(ITypeDescriptorContext context)
        {
            return true;
        }

		/// <summary>
		/// GetStandardValuesSupported
		/// </summary>
        public override bool GetStandardValuesSupported(ITypeDescriptorContext context)
        {
            return true;
        }

		/// <summary>
		/// GetStandardValues
		/// </summary>
        public override TypeConverter.StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
        {
            // Any other instance falls back to the base converter's values.
            ControlledDeviceSettings settings = context.Instance as ControlledDeviceSettings;
            if (settings != null)
            {
                string[] controllers = new string[settings.Device.AccessibleControllers.Count];
                for (int index = 0; index < settings.Device.AccessibleControllers.Count; index++)
                {
                    controllers[index] = settings.Device.GetControllerName(settings.Device.AccessibleControllers[index]);
                }

                return new TypeConverter.StandardValuesCollection(controllers);
            }

            return base.GetStandardValues(context);
        }
        #endregion
    }

}
