namespace Telbetor.Devices.Properties
{
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "16.0.0.0")]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    internal partial class Resources
    {
        private static global::System.Resources.ResourceManager resourceMan;
        private static global::System.Globalization.CultureInfo resourceCulture;

        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal Resources()
        {
        }

        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager
        {
            get
            {
                if (object.ReferenceEquals(resourceMan, null))
                {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Telbetor.Devices.Properties.Resources", typeof(Resources).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }

        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Globalization.CultureInfo Culture
        {
            get
            {
                return resourceCulture;
            }
            set
            {
                resourceCulture = value;
            }
        }

        internal static string C_DeviceSettings
        {
            get
            {
                return ResourceManager.GetString("C_DeviceSettings", resourceCulture);
            }
        }

        internal static string E_DeviceUnsecured
        {
            get
            {
                return ResourceManager.GetString("E_DeviceUnsecured", resourceCulture);
            }
        }

        internal static string M_NoDeviceControllerSpecified
        {
            get
            {
                return ResourceManager.GetString("M_NoDeviceControllerSpecified", resourceCulture);
            }
        }

        internal static string C_Ammeter
        {
            get
            {
                return ResourceManager.GetString("C_Ammeter", resourceCulture);
            }
        }

        internal static string C_Calibrator
        {
            get
            {
                return ResourceManager.GetString("C_Calibrator", resourceCulture);
            }
        }

        internal static string C_CapacityDecade
        {
            get
            {
                return ResourceManager.GetString("C_CapacityDecade", resourceCulture);
            }
        }

        internal static string C_HighVoltageSupply
        {
            get
            {
                return ResourceManager.GetString("C_HighVoltageSupply", resourceCulture);
            }
        }

        internal static string C_HVResistanceDecade
        {
            get
            {
                return ResourceManager.GetString("C_HVResistanceDecade", resourceCulture);
            }
        }

        internal static string C_ImpactResistanceDecade
        {
            get
            {
                return ResourceManager.GetString("C_ImpactResistanceDecade", resourceCulture);
            }
        }

        internal static string C_KnobPositioner
        {
            get
            {
                return ResourceManager.GetString("C_KnobPositioner", resourceCulture);
            }
        }

        internal static string C_LinearPowerSupply
        {
            get
            {
                return ResourceManager.GetString("C_LinearPowerSupply", resourceCulture);
            }
        }

        internal static string C_LVResistanceDecade
        {
            get
            {
                return ResourceManager.GetString("C_LVResistanceDecade", resourceCulture);
            }
        }

        internal static string C_MultiCalibrator
        {
            get
            {
                return ResourceManager.GetString("C_MultiCalibrator", resourceCulture);
            }
        }

        internal static string C_Multimeter
        {
            get
            {
                return ResourceManager.GetString("C_Multimeter", resourceCulture);
            }
        }

        internal static string C_Oscilloscope
        {
            get
            {
                return ResourceManager.GetString("C_Oscilloscope", resourceCulture);
            }
        }

        internal static string C_PowerResistanceDecade
        {
            get
            {
                return ResourceManager.GetString("C_PowerResistanceDecade", resourceCulture);
            }
        }

        internal static string C_PQMCalibrator
        {
            get
            {
                return ResourceManager.GetString("C_PQMCalibrator", resourceCulture);
            }
        }

        internal static string C_PATCalibrator
        {
            get
            {
                return ResourceManager.GetString("C_PATCalibrator", resourceCulture);
            }
        }

        internal static string C_RCDSimulator
        {
            get
            {
                return ResourceManager.GetString("C_RCDSimulator", resourceCulture);
            }
        }

        internal static string C_SignalTower
        {
            get
            {
                return ResourceManager.GetString("C_SignalTower", resourceCulture);
            }
        }

        internal static string C_SoilElectrodeSimulator
        {
            get
            {
                return ResourceManager.GetString("C_SoilElectrodeSimulator", resourceCulture);
            }
        }

        internal static string C_Unclassified
        {
            get
            {
                return ResourceManager.GetString("C_Unclassified", resourceCulture);
            }
        }

        internal static string C_VoltageTester
        {
            get
            {
                return ResourceManager.GetString("C_VoltageTester", resourceCulture);
            }
        }

        internal static string C_StandardResistor
        {
            get
            {
                return ResourceManager.GetString("C_StandardResistor", resourceCulture);
            }
        }

        internal static string C_InfraredCalibrator
        {
            get
            {
                return ResourceManager.GetString("C_InfraredCalibrator", resourceCulture);
            }
        }

        internal static string C_Ohmmeter
        {
            get
            {
                return ResourceManager.GetString("C_Ohmmeter", resourceCulture);
            }
        }

        internal static string C_LoopResistanceDecade
        {
            get
            {
                return ResourceManager.GetString("C_LoopResistanceDecade", resourceCulture);
            }
        }

        internal static string C_SolarSimulator
        {
            get
            {
                return ResourceManager.GetString("C_SolarSimulator", resourceCulture);
            }
        }

        internal static string C_VoltageCell
        {
            get
            {
                return ResourceManager.GetString("C_VoltageCell", resourceCulture);
            }
        }

        internal static string C_ReferenceInductance
        {
            get
            {
                return ResourceManager.GetString("C_ReferenceInductance", resourceCulture);
            }
        }

        internal static string C_AutoIsoTester
        {
            get
            {
                return ResourceManager.GetString("C_AutoIsoTester", resourceCulture);
            }
        }

        internal static string C_HVStandardResistor
        {
            get
            {
                return ResourceManager.GetString("C_HVStandardResistor", resourceCulture);
            }
        }

        internal static string C_ThreePhaseCalibrator
        {
            get
            {
                return ResourceManager.GetString("C_ThreePhaseCalibrator", resourceCulture);
            }
        }

        internal static string C_Luxmeter
        {
            get
            {
                return ResourceManager.GetString("C_Luxmeter", resourceCulture);
            }
        }

        internal static string C_FunctionGenerator
        {
            get
            {
                return ResourceManager.GetString("C_FunctionGenerator", resourceCulture);
            }
        }

        internal static string C_HelmholzDriver
        {
            get
            {
                return ResourceManager.GetString("C_HelmholzDriver", resourceCulture);
            }
        }

        internal static string C_AZP1
        {
            get
            {
                return ResourceManager.GetString("C_AZP1", resourceCulture);
            }
        }
    }
}
