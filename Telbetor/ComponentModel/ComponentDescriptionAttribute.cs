/*
 * Attaches an identifier to a class and turns that identifier into a display name taken from the
 * assembly's embedded resources. GetComponentIdentifier returns the attribute's identifier or,
 * when there is no attribute, the type's own name. GetComponentName builds one ResourceManager per
 * manifest resource name and caches it in a static dictionary shared across the process. It then
 * reorders the names and looks the identifier up, in the current UI culture, only in resources
 * whose name passes IsProperPropertiesResourceName. The first string it finds is returned.
 */
using System;
using System.Collections.Concurrent;
using System.Diagnostics;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Resources;
using System.Runtime.Versioning;

namespace Telbetor.ComponentModel
{
    /// <summary>
    /// Specifies the identifier for a component.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class)]
    public sealed class ComponentDescriptionAttribute : Attribute
    {
        private string m_Identifier = string.Empty;

        public ComponentDescriptionAttribute(string identifier)
        {
            m_Identifier = identifier;
        }

        private ComponentDescriptionAttribute()
        {
            m_Identifier = string.Empty;
        }

        public string Identifier
        {
            get
            {
                return m_Identifier;
            }
        }

        /// <summary>
        /// Only attributes declared directly on the type count. A member that is not a Type yields
        /// an empty string, not a name.
        /// </summary>
        public static string GetComponentIdentifier(MemberInfo type)
        {
            string identifier = string.Empty;
            if (type is Type)
            {
                object[] attrs = type.GetCustomAttributes(typeof(ComponentDescriptionAttribute), false);
                ComponentDescriptionAttribute? compDescrAttr;
                bool found = false;
                for (int i = 0; !found && i < attrs.Length; i++)
                {
                    compDescrAttr = attrs[i] as ComponentDescriptionAttribute;
                    if (compDescrAttr != null)
                    {
                        found = true;
                        identifier = compDescrAttr.Identifier;
                    }
                }
                if (!found)
                {
                    identifier = type.Name;
                }
            }
            return identifier;
        }
        /// <summary>
        /// Keyed by the full manifest resource name, shared by all callers and never cleared. The
        /// base name given to ResourceManager drops everything from the last dot onward, so
        /// "A.Properties.Resources.resources" becomes "A.Properties.Resources".
        /// </summary>
        static ConcurrentDictionary<string, ResourceManager> _rmCache = new ConcurrentDictionary<string, ResourceManager>();
        public static string GetComponentName(MemberInfo type)
        {
            string componentName = String.Empty;
            Stopwatch sw = Stopwatch.StartNew();
            if (type is Type)
            {
                string[] resourceNames = type.Module.Assembly.GetManifestResourceNames();

                string identifier = GetComponentIdentifier(type);
                
                foreach( var x in resourceNames )
                {
                    // If two threads add the same name, TryAdd keeps the manager that was stored
                    // first, and the other one is discarded.
                    if (!_rmCache.ContainsKey(x))
                    {
                        _rmCache.TryAdd(x,new ResourceManager(x.Substring(0, x.LastIndexOf('.')), type.Module.Assembly));
                    }
                }

                // Puts first the resources whose name contains characters 4 to 6 of the
                // identifier. An identifier shorter than 7 characters leaves the order as it is.
                resourceNames = resourceNames.OrderByDescending(x => identifier.Length >= 7 && x.Contains(identifier.Substring(4, 3))).ToArray();

                foreach (string resourceName in resourceNames)
                {
                    // Resources that fail the name filter are never queried. They only arm the
                    // identifier fallback.
                    if (IsProperPropertiesResourceName(resourceName))
                    {
                        string? name = null;
                        try
                        {
                            ResourceManager rm = _rmCache[resourceName];
                            
                            // GetString returns null when the key is absent, so the loop moves on
                            // to the next resource. A missing resource set or satellite assembly
                            // is treated the same way through the empty catches.
                            name = rm.GetString(identifier, CultureInfo.CurrentUICulture);
                        }
                        catch (MissingManifestResourceException ex)
                        {
                        }
                        catch (MissingSatelliteAssemblyException ex)
                        {
                        }
                        if (name != null)
                        {
                            return name;
                        }
                    }
                    else
                    {
                        // When the resource name does not match, the identifier becomes the fallback
                        // value, returned when no matching resource has the key.
                        componentName = GetComponentIdentifier(type);
                    }
                }
            }
            // This is empty when type is not a Type, when the assembly has no manifest resources,
            // or when every resource passed the filter and none had the key. It is the identifier
            // when at least one name failed the filter and no lookup succeeded.
            return componentName;
        }

        private static bool IsProperPropertiesResourceName(string resourceName)
        {
            Type? telbetorResources= typeof(Telbetor.Properties.Resources);
            string propResClassName;
            // For the namespace "Telbetor.Properties", Substring keeps the text from the last dot,
            // so this builds ".Properties.Resources". Because the test is Contains, any resource
            // name holding that text matches.
            propResClassName = telbetorResources.Namespace.Substring(telbetorResources.Namespace.LastIndexOf(".", StringComparison.CurrentCulture)) + "." + telbetorResources.Name;
            return resourceName.Contains(propResClassName);
        }
    }
}
