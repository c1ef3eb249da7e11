/*
 * A DescriptionAttribute whose text, and optionally a schema image, are read from a resource
 * class's ResourceManager each time the property is read. Both values therefore follow the UI
 * culture current at that moment, not the culture in effect when the attribute was created.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Resources;
using System.Runtime.Versioning;

namespace Telbetor.Data
{
    [System.Diagnostics.CodeAnalysis.SuppressMessage("Interoperability", "CA1416:Validate platform compatibility", Justification = "<Pending>")]
    public class LocalizedDescriptionAttribute : DescriptionAttribute
    {
        readonly string ResourceNameKey = string.Empty;
        readonly string ResourceSchemaKey = string.Empty;

        readonly ResourceManager ResourceMan;

        public LocalizedDescriptionAttribute(string resourceNameKey, string resourceSchemaKey, Type resourceType)
        {
            ResourceMan = new ResourceManager(resourceType);
            ResourceNameKey = resourceNameKey;
            ResourceSchemaKey = resourceSchemaKey;
        }

        /// <summary>
        /// Leaves ResourceSchemaKey empty, so Schema is always null for attributes built this way.
        /// </summary>
        public LocalizedDescriptionAttribute(string resourceNameKey, Type resourceType)
        {
            ResourceMan = new ResourceManager(resourceType);
            ResourceNameKey = resourceNameKey;
        }

        public override string Description
        {
            get
            {
                // A missing or empty entry comes back as the key wrapped in double brackets, e.g.
                // key "Speed" gives "[[Speed]]", so untranslated keys stay visible instead of
                // showing blank.
                string? description = ResourceMan.GetString(ResourceNameKey);
                return string.IsNullOrEmpty(description)
                    ? $"[[{ResourceNameKey}]]"
                    : description;
            }
        }

        public Image Schema
        {
            get
            {
                if (string.IsNullOrEmpty(ResourceSchemaKey))
                {
                    return null;
                }

                try
                {
                    // GetObject returns null for a key it does not find, so an absent image also
                    // yields null.
                    return (Image) ResourceMan.GetObject(ResourceSchemaKey);
                }
                catch (ArgumentNullException)
                {
                    return null;
                }
            }
        }
    }
}
