using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Drawing;
using System.Reflection;
using Telbetor.Data;

namespace Telbetor.Utilities;

public static class EnumExtensions
{
    /// <summary>
    ///     Get the description of an enum value.
    /// </summary>
    /// <param name="enumValue">Enum instance.</param>
    /// <param name="default">Default string value.</param>
    /// <returns>Description of an enum value.</returns>
    public static string GetDescription(this Enum enumValue, string @default = null)
    {
        // Combined flag values, or values with no named field, give a null fieldInfo and throw
        // NullReferenceException.
        var fieldInfo = enumValue.GetType().GetField(enumValue.ToString());
        var localizedAttributes =
            (LocalizedDescriptionAttribute[])fieldInfo.GetCustomAttributes(typeof(LocalizedDescriptionAttribute),
                false);
        // LocalizedDescriptionAttribute takes precedence over DescriptionAttribute.
        if (localizedAttributes != null && localizedAttributes.Length > 0) return localizedAttributes[0].Description;

        var attributes = (DescriptionAttribute[])fieldInfo.GetCustomAttributes(typeof(DescriptionAttribute), false);
        if (attributes != null && attributes.Length > 0) return attributes[0].Description;

        // With no attribute, @default is used, and failing that the enum's name.
        return @default ?? enumValue.ToString();
    }

    /// <summary>
    ///     Returns a list containing the string values associated with an enum.
    /// </summary>
    /// <param name="enumType">The enum containing the sstring values.</param>
    public static IEnumerable<string> GetDescriptions(Type enumType)
    {
        var result = new Collection<string>();
        var values = Enum.GetValues(enumType);
        // Results follow the order of Enum.GetValues, which sorts by underlying value.
        foreach (Enum value in values) result.Add(GetDescription(value));
        return result;
    }

    /// <summary>
    ///     Retrieve the value of a field given an attribute.
    /// </summary>
    /// <typeparam name="T">Enum type</typeparam>
    /// <param name="description">Must match the attribute value</param>
    public static T GetValueFromDescription<T>(string description) where T : Enum
    {
        var type = typeof(T);
        // A field that has a DescriptionAttribute is matched only by its description and never by
        // its name.
        foreach (var field in type.GetFields())
            if (Attribute.GetCustomAttribute(field, typeof(DescriptionAttribute)) is DescriptionAttribute attribute)
            {
                if (attribute.Description == description)
                    return (T)field.GetValue(null);
            }
            else if (field.Name == description)
            {
                return (T)field.GetValue(null);
            }

        // Only the exact, case-sensitive description or name matches.
        throw new ArgumentException("Not found.", nameof(description));
    }

    /// <summary>
    /// Returns the image from LocalizedDescriptionAttribute, or null when the value has none.
    /// </summary>
    public static Image GetSchema(this Enum enumValue)
    {
        var fieldInfo = enumValue.GetType().GetField(enumValue.ToString());
        var localizedAttributes =
            (LocalizedDescriptionAttribute[])fieldInfo.GetCustomAttributes(
                typeof(LocalizedDescriptionAttribute), false);
        if (localizedAttributes != null && localizedAttributes.Length > 0) return localizedAttributes[0].Schema;

        return null;
    }
}
