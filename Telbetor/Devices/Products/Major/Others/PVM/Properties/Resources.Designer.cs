namespace Telbetor.Devices.Products.Major.Others.PVM.Properties {
    /// <summary>
    ///   Класс ресурсов со строгой типизацией для поиска локализованных строк и пр.
    /// </summary>
    // Этот класс создан автоматически классом StronglyTypedResourceBuilder
    // с помощью такого средства, как ResGen или Visual Studio.
    // Чтобы добавить или удалить член, измените файл .ResX и снова запустите ResGen
    // с параметром /str или заново постройте свой VS-проект.
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "17.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class Resources {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal Resources() {
        }
        
        /// <summary>
        ///   Возвращает кэшированный экземпляр ResourceManager, использованный этим классом.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Telbetor.Devices.Products.Major.Others.PVM.Properties.Resources", typeof(Resources).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        /// <summary>
        ///   Перезаписывает свойство CurrentUICulture текущего потока для всех
        ///   обращений к ресурсу с помощью этого класса ресурса со строгой типизацией.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Applying fixes.
        /// </summary>
        internal static string m_applyingFixes {
            get {
                return ResourceManager.GetString("m_applyingFixes", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Connecting to the device. Please wait....
        /// </summary>
        internal static string m_connectingToTheDevice {
            get {
                return ResourceManager.GetString("m_connectingToTheDevice", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Initializing the software repair module. Please wait....
        /// </summary>
        internal static string m_initializingSoftwareRepair {
            get {
                return ResourceManager.GetString("m_initializingSoftwareRepair", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на To clear all errors, please press and hold the &quot;START&quot; button until the LCD panel of the device displays the &quot;00&quot; value..
        /// </summary>
        internal static string m_instructionForClearErrors {
            get {
                return ResourceManager.GetString("m_instructionForClearErrors", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Reading device data. Please wait....
        /// </summary>
        internal static string m_readingDeviceData {
            get {
                return ResourceManager.GetString("m_readingDeviceData", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Repair completed successfully. Please, checking the work of the device once more..
        /// </summary>
        internal static string m_repairComplete {
            get {
                return ResourceManager.GetString("m_repairComplete", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Check whether all applied fixes are kept. Please wait....
        /// </summary>
        internal static string m_verifyingChanges {
            get {
                return ResourceManager.GetString("m_verifyingChanges", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на PVM1020.
        /// </summary>
        internal static string PVM1020 {
            get {
                return ResourceManager.GetString("PVM1020", resourceCulture);
            }
        }

		/// <summary>
		///   Looks up a localized string similar to PVM1021.
		/// </summary>
		internal static string PVM1021 {
			get {
				return ResourceManager.GetString("PVM1021", resourceCulture);
			}
		}
	}
}
