namespace Telbetor.Devices.Products.Major.MIC.MICRSX.Properties {
    /// <summary>
    ///   Strongly typed resources of the MIC-RS family.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "17.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public class Resources {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        internal Resources() {
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Telbetor.Devices.Products.Major.MIC.MICRSX.Properties.Resources", typeof(Resources).Assembly);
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
                resourceCulture = value;
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to MIC-RS2 serial port controller.
        /// </summary>
        public static string CID_MICRS2SerialController {
            get {
                return ResourceManager.GetString("CID_MICRS2SerialController", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to MIC-RSX.
        /// </summary>
        public static string MICRSX {
            get {
                return ResourceManager.GetString("MICRSX", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to the upgrade instruction of the MIC-RS meters.
        /// </summary>
        public static string M_UpgradeInstruction {
            get {
                return ResourceManager.GetString("M_UpgradeInstruction", resourceCulture);
            }
        }
    }
}
