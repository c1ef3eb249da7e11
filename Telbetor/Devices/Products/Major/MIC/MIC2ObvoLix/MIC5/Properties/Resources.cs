/*
 * Exposes four strings from the MIC5 Properties resources through a ResourceManager built on first
 * use. Each property looks its key up with the static Culture value, and null there means the
 * current UI culture.
 */
namespace Telbetor.Devices.Products.Major.MIC.MIC2ObvoLix.MIC5.Properties {
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "17.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public class Resources {
        
        /// <summary>
        /// Created on the first ResourceManager access and reused for every later lookup.
        /// </summary>
        private static global::System.Resources.ResourceManager resourceMan;
        
        /// <summary>
        /// Static and null by default, so lookups use CurrentUICulture until someone assigns a
        /// culture.
        /// </summary>
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal Resources() {
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    // The base name must match the embedded resource name in this assembly, or
                    // GetString throws MissingManifestResourceException.
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Telbetor.Devices.Products.Major.MIC.MIC2ObvoLix.MIC5.Properties.Resources", typeof(Resources).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                // Setting this changes the language of every property below, for all callers.
                resourceCulture = value;
            }
        }
        
        public static string C_KnobRcont {
            get {
                // GetString returns null if the key is found in no culture along the fallback
                // chain.
                return ResourceManager.GetString("C_KnobRcont", resourceCulture);
            }
        }
        
        public static string C_KnobRiso_250V {
            get {
                return ResourceManager.GetString("C_KnobRiso_250V", resourceCulture);
            }
        }
        
        public static string C_KnobRiso_500V {
            get {
                return ResourceManager.GetString("C_KnobRiso_500V", resourceCulture);
            }
        }
        
        public static string C_KnobU {
            get {
                return ResourceManager.GetString("C_KnobU", resourceCulture);
            }
        }
    }
}
