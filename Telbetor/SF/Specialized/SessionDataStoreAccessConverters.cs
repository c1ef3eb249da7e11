/*
 * Type converters for editing session data store settings in a property grid. The settings object
 * shows as an expandable node with blank text. The two access-type enums show as localized
 * resource texts, offer two values each, and parse those same texts back. None is never offered,
 * yet it still converts through EnumConverter as its enum name.
 */
using System;
using System.ComponentModel;
using System.Globalization;
using Telbetor.SF.Properties;
using Telbetor.SF.Specialized.Enum;

namespace Telbetor.SF.Specialized
{
    /// <summary>
    /// Shows SessionDataStoreAccessSettings as an expandable node with no text beside it.
    /// </summary>
    public class SessionDataStoreAccessSettingsTypeConverter : ExpandableObjectConverter
    {
        public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
        {
            // Returning an empty string blanks the text beside the node instead of the base's
            // ToString text; other values and destination types go to the base.
            if (destinationType == typeof(string) && value is SessionDataStoreAccessSettings)
            {
                return string.Empty;
            }
            return base.ConvertTo(context, culture, value, destinationType);
        }
    }

    /// <summary>
    /// Lists the local and centralized store as localized texts; None is not offered.
    /// </summary>
    public class SessionDataStoreAccessTypeConverter : EnumConverter
    {
        public SessionDataStoreAccessTypeConverter()
            : base(typeof(SessionDataStoreAccessType))
        { }

        public override StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
        {
            // Only these two appear in a drop-down, so None cannot be picked, though a None value
            // that is already set still shows through the base conversion.
            return new StandardValuesCollection(new[] { SessionDataStoreAccessType.Local, SessionDataStoreAccessType.Centralized });
        }

        public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
        {
            if (destinationType == typeof(string) && value is SessionDataStoreAccessType type && type != SessionDataStoreAccessType.None)
            {
                // Any value besides None and Local gets the centralized text.
                return type == SessionDataStoreAccessType.Local ? Resources.C_LocalDataStoreAccess : Resources.C_CentralDataStoreAccess;
            }
            return base.ConvertTo(context, culture, value, destinationType);
        }

        public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
        {
            if (value is string text)
            {
                // This is plain case-sensitive equality with the current resource texts. Text in
                // another letter case misses both and goes to the base, which parses enum names.
                if (text == Resources.C_LocalDataStoreAccess) return SessionDataStoreAccessType.Local;
                if (text == Resources.C_CentralDataStoreAccess) return SessionDataStoreAccessType.Centralized;
            }
            return base.ConvertFrom(context, culture, value);
        }
    }

    /// <summary>
    /// Lists external data access as localized enabled / disabled texts; None is not offered.
    /// </summary>
    public class SessionExternalDataAccessTypeConverter : EnumConverter
    {
        public SessionExternalDataAccessTypeConverter()
            : base(typeof(SessionExternalDataAccessType))
        { }

        public override StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
        {
            // The same rule as the store converter applies: None is left out of the drop-down.
            return new StandardValuesCollection(new[] { SessionExternalDataAccessType.Available, SessionExternalDataAccessType.Unavailable });
        }

        public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
        {
            if (destinationType == typeof(string) && value is SessionExternalDataAccessType type && type != SessionExternalDataAccessType.None)
            {
                // Any value besides None and Available gets the disabled text.
                return type == SessionExternalDataAccessType.Available ? Resources.C_DataExternalAccessEnabled : Resources.C_DataExternalAccessDisabled;
            }
            return base.ConvertTo(context, culture, value, destinationType);
        }

        public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
        {
            if (value is string text)
            {
                // Exact matches of the localized texts map back; anything else, including a value
                // that is not a string, is left to EnumConverter.
                if (text == Resources.C_DataExternalAccessEnabled) return SessionExternalDataAccessType.Available;
                if (text == Resources.C_DataExternalAccessDisabled) return SessionExternalDataAccessType.Unavailable;
            }
            return base.ConvertFrom(context, culture, value);
        }
    }
}
