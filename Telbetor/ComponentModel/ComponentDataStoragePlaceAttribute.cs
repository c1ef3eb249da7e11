/*
 * Marks a class with the name of its data subdirectory and reads that name back through
 * reflection. The lookup reads only attributes declared on the type itself, because inherit is
 * false. A missing attribute and one carrying an empty name both raise
 * NoComponentDataStoragePlaceAttributeException, so a caller gets a non-empty name or an
 * exception.
 */
using System;
using System.Reflection;

namespace Telbetor.ComponentModel
{
    /// <summary>
    /// Specifies the dataStorePlace for a component.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class)]
    public sealed class ComponentDataStoragePlaceAttribute : Attribute
    {
        private string m_ComponentDataSubdirectoryUniqueName = string.Empty;

        public ComponentDataStoragePlaceAttribute(string componentDataSubdirectoryUniqueName)
        {
            m_ComponentDataSubdirectoryUniqueName = componentDataSubdirectoryUniqueName;
        }

        private ComponentDataStoragePlaceAttribute()
        { }

        public string ComponentDataSubdirectoryUniqueName
        {
            get
            {
                return m_ComponentDataSubdirectoryUniqueName;
            }
        }

        /// <summary>
        /// A member that is not a Type skips the search, so uniqueName stays empty and the
        /// exception is thrown. The loop stops at the first matching attribute, and any later ones
        /// are ignored.
        /// </summary>
        public static string GetComponentDataSubdirectoryUniqueName(MemberInfo type)
        {
            string uniqueName = string.Empty;
            if (type is Type)
            {
                bool found = false;
                object[] attrs = type.GetCustomAttributes(typeof(ComponentDataStoragePlaceAttribute), false);
                for (int i = 0; !found && i < attrs.Length; i++)
                {
                    ComponentDataStoragePlaceAttribute? dataStorePlaceAttr = attrs[i] as ComponentDataStoragePlaceAttribute;
                    if (dataStorePlaceAttr != null)
                    {
                        found = true;
                        uniqueName = dataStorePlaceAttr.ComponentDataSubdirectoryUniqueName;
                    }
                }
            }
            if (uniqueName.Length == 0)
            {
                throw new NoComponentDataStoragePlaceAttributeException();
            }
            return uniqueName;
        }
    }
}
