namespace Telbetor.SF.CommonPrototypes.Properties {
    /// <summary>
    ///   Класс ресурса со строгой типизацией для поиска локализованных строк и т.д.
    /// </summary>
    // Этот класс создан автоматически классом StronglyTypedResourceBuilder
    // с помощью такого средства, как ResGen или Visual Studio.
    // Чтобы добавить или удалить член, измените файл .ResX и снова запустите ResGen
    // с параметром /str или перестройте свой проект VS.
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "17.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    public class StepTitles {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal StepTitles() {
        }
        
        /// <summary>
        ///   Возвращает кэшированный экземпляр ResourceManager, используемый этим классом.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Telbetor.SF.CommonPrototypes.Properties.StepTitles", typeof(StepTitles).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        /// <summary>
        ///   Переопределяет свойство CurrentUICulture текущего потока для всех
        ///   обращений к ресурсу с помощью этого класса ресурса со строгой типизацией.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        
        public static string DefaultSettingsCheck {
            get {
                return ResourceManager.GetString("DefaultSettingsCheck", resourceCulture);
            }
        }
        
        public static string SN_ACVoltageMeasurementCheck {
            get {
                return ResourceManager.GetString("SN_ACVoltageMeasurementCheck", resourceCulture);
            }
        }
        
        public static string SN_ACVoltageTriangleMeasurementCheck {
            get {
                return ResourceManager.GetString("SN_ACVoltageTriangleMeasurementCheck", resourceCulture);
            }
        }
        
        public static string SN_AlarmCheck {
            get {
                return ResourceManager.GetString("SN_AlarmCheck", resourceCulture);
            }
        }
        
        public static string SN_AngleAntena13MeasureCheck {
            get {
                return ResourceManager.GetString("SN_AngleAntena13MeasureCheck", resourceCulture);
            }
        }
        
        public static string SN_AngleAntena21MeasureCheck {
            get {
                return ResourceManager.GetString("SN_AngleAntena21MeasureCheck", resourceCulture);
            }
        }
        
        public static string SN_AngleAntena32MeasureCheck {
            get {
                return ResourceManager.GetString("SN_AngleAntena32MeasureCheck", resourceCulture);
            }
        }
        
        public static string SN_AngleCheck {
            get {
                return ResourceManager.GetString("SN_AngleCheck", resourceCulture);
            }
        }
        
        public static string SN_Antenna13AdjustmentCheck {
            get {
                return ResourceManager.GetString("SN_Antenna13AdjustmentCheck", resourceCulture);
            }
        }
        
        public static string SN_Antenna21AdjustmentCheck {
            get {
                return ResourceManager.GetString("SN_Antenna21AdjustmentCheck", resourceCulture);
            }
        }
        
        public static string SN_Antenna32AdjustmentCheck {
            get {
                return ResourceManager.GetString("SN_Antenna32AdjustmentCheck", resourceCulture);
            }
        }
        
        public static string SN_AUTOISOCheck {
            get {
                return ResourceManager.GetString("SN_AUTOISOCheck", resourceCulture);
            }
        }
        
        public static string SN_AUTOOFFCheck {
            get {
                return ResourceManager.GetString("SN_AUTOOFFCheck", resourceCulture);
            }
        }
        
        public static string SN_BatteryChangeDetectorCheck {
            get {
                return ResourceManager.GetString("SN_BatteryChangeDetectorCheck", resourceCulture);
            }
        }
        
        public static string SN_BatteryChargingIndicationCheck {
            get {
                return ResourceManager.GetString("SN_BatteryChargingIndicationCheck", resourceCulture);
            }
        }
        
        public static string SN_BatteryVoltage {
            get {
                return ResourceManager.GetString("SN_BatteryVoltage", resourceCulture);
            }
        }
        
        public static string SN_BeeperCheck {
            get {
                return ResourceManager.GetString("SN_BeeperCheck", resourceCulture);
            }
        }
        
        public static string SN_Begin {
            get {
                return ResourceManager.GetString("SN_Begin", resourceCulture);
            }
        }
        
        public static string SN_BluetoothCheck {
            get {
                return ResourceManager.GetString("SN_BluetoothCheck", resourceCulture);
            }
        }
        
        public static string SN_BluetoothDeviceNameCheck {
            get {
                return ResourceManager.GetString("SN_BluetoothDeviceNameCheck", resourceCulture);
            }
        }
        
        public static string SN_BluetoothKeyboardCheck {
            get {
                return ResourceManager.GetString("SN_BluetoothKeyboardCheck", resourceCulture);
            }
        }
        
        public static string SN_BodySerialNumberCheck {
            get {
                return ResourceManager.GetString("SN_BodySerialNumberCheck", resourceCulture);
            }
        }
        
        public static string SN_BuzzerAndFlashLightsCheck {
            get {
                return ResourceManager.GetString("SN_BuzzerAndFlashLightsCheck", resourceCulture);
            }
        }
        
        public static string SN_C4CurrentMeasurementCheck {
            get {
                return ResourceManager.GetString("SN_C4CurrentMeasurementCheck", resourceCulture);
            }
        }
        
        public static string SN_C4VoltageMeasurementCheck {
            get {
                return ResourceManager.GetString("SN_C4VoltageMeasurementCheck", resourceCulture);
            }
        }
        
        public static string SN_CableClampsShieldedCheck {
            get {
                return ResourceManager.GetString("SN_CableClampsShieldedCheck", resourceCulture);
            }
        }
        
        public static string SN_CapacityCheck {
            get {
                return ResourceManager.GetString("SN_CapacityCheck", resourceCulture);
            }
        }
        
        public static string SN_CasingAndKeyboardQualityCheck {
            get {
                return ResourceManager.GetString("SN_CasingAndKeyboardQualityCheck", resourceCulture);
            }
        }
        
        public static string SN_CasingQualityCheck {
            get {
                return ResourceManager.GetString("SN_CasingQualityCheck", resourceCulture);
            }
        }
        
        public static string SN_ClampModeCheck {
            get {
                return ResourceManager.GetString("SN_ClampModeCheck", resourceCulture);
            }
        }
        
        public static string SN_ClampsSerialNumberCheck {
            get {
                return ResourceManager.GetString("SN_ClampsSerialNumberCheck", resourceCulture);
            }
        }
        
        public static string SN_ClampsSerilaNumberCheck {
            get {
                return ResourceManager.GetString("SN_ClampsSerilaNumberCheck", resourceCulture);
            }
        }
        
        public static string SN_CommunicationInterfaces {
            get {
                return ResourceManager.GetString("SN_CommunicationInterfaces", resourceCulture);
            }
        }
        
        public static string SN_CompletePackageCheck {
            get {
                return ResourceManager.GetString("SN_CompletePackageCheck", resourceCulture);
            }
        }
        
        public static string SN_ConnectedAccessoriesCheck {
            get {
                return ResourceManager.GetString("SN_ConnectedAccessoriesCheck", resourceCulture);
            }
        }
        
        public static string SN_ContactlessVoltageIndicator {
            get {
                return ResourceManager.GetString("SN_ContactlessVoltageIndicator", resourceCulture);
            }
        }
        
        public static string SN_CorrectRelaysSettingCheck {
            get {
                return ResourceManager.GetString("SN_CorrectRelaysSettingCheck", resourceCulture);
            }
        }
        
        public static string SN_CPLineCheck {
            get {
                return ResourceManager.GetString("SN_CPLineCheck", resourceCulture);
            }
        }
        
        public static string SN_CurrentAndLowBattCheck {
            get {
                return ResourceManager.GetString("SN_CurrentAndLowBattCheck", resourceCulture);
            }
        }
        
        public static string SN_CurrentAntena13MeasumerentCheck {
            get {
                return ResourceManager.GetString("SN_CurrentAntena13MeasumerentCheck", resourceCulture);
            }
        }
        
        public static string SN_CurrentAntena21MeasumerentCheck {
            get {
                return ResourceManager.GetString("SN_CurrentAntena21MeasumerentCheck", resourceCulture);
            }
        }
        
        public static string SN_CurrentAntena32MeasumerentCheck {
            get {
                return ResourceManager.GetString("SN_CurrentAntena32MeasumerentCheck", resourceCulture);
            }
        }
        
        public static string SN_CurrentConsumptionCheck {
            get {
                return ResourceManager.GetString("SN_CurrentConsumptionCheck", resourceCulture);
            }
        }
        
        public static string SN_CurrentHarmonicsCheck {
            get {
                return ResourceManager.GetString("SN_CurrentHarmonicsCheck", resourceCulture);
            }
        }
        
        public static string SN_CurrentMeasurementCheck {
            get {
                return ResourceManager.GetString("SN_CurrentMeasurementCheck", resourceCulture);
            }
        }
        
        public static string SN_DCClampsMeasurementCheck {
            get {
                return ResourceManager.GetString("SN_DCClampsMeasurementCheck", resourceCulture);
            }
        }
        
        public static string SN_DCVoltageMeasurementCheck {
            get {
                return ResourceManager.GetString("SN_DCVoltageMeasurementCheck", resourceCulture);
            }
        }
        
        public static string SN_DecadeZeroCheck {
            get {
                return ResourceManager.GetString("SN_DecadeZeroCheck", resourceCulture);
            }
        }
        
        public static string SN_DeepAntena13MeasumerentCheck {
            get {
                return ResourceManager.GetString("SN_DeepAntena13MeasumerentCheck", resourceCulture);
            }
        }
        
        public static string SN_DeepAntena21MeasumerentCheck {
            get {
                return ResourceManager.GetString("SN_DeepAntena21MeasumerentCheck", resourceCulture);
            }
        }
        
        public static string SN_DeepAntena32MeasumerentCheck {
            get {
                return ResourceManager.GetString("SN_DeepAntena32MeasumerentCheck", resourceCulture);
            }
        }
        
        public static string SN_DeepMeasumerentCheck {
            get {
                return ResourceManager.GetString("SN_DeepMeasumerentCheck", resourceCulture);
            }
        }
        
        public static string SN_DefaultSettings {
            get {
                return ResourceManager.GetString("SN_DefaultSettings", resourceCulture);
            }
        }
        
        public static string SN_DefaultSettingsCheck {
            get {
                return ResourceManager.GetString("SN_DefaultSettingsCheck", resourceCulture);
            }
        }
        
        public static string SN_DefaultValuesCheck {
            get {
                return ResourceManager.GetString("SN_DefaultValuesCheck", resourceCulture);
            }
        }
        
        public static string SN_DeviceConnectionAndSoftwareVersionCheck {
            get {
                return ResourceManager.GetString("SN_DeviceConnectionAndSoftwareVersionCheck", resourceCulture);
            }
        }
        
        public static string SN_DeviceConnectionCheck {
            get {
                return ResourceManager.GetString("SN_DeviceConnectionCheck", resourceCulture);
            }
        }
        
        public static string SN_DeviceConnectionPqCheck {
            get {
                return ResourceManager.GetString("SN_DeviceConnectionPqCheck", resourceCulture);
            }
        }
        
        public static string SN_DeviceSoftwareVersionCheck {
            get {
                return ResourceManager.GetString("SN_DeviceSoftwareVersionCheck", resourceCulture);
            }
        }
        
        public static string SN_DielectricStrengthCheck {
            get {
                return ResourceManager.GetString("SN_DielectricStrengthCheck", resourceCulture);
            }
        }
        
        public static string SN_DigitalInputCheck {
            get {
                return ResourceManager.GetString("SN_DigitalInputCheck", resourceCulture);
            }
        }
        
        public static string SN_DiodeLedCheck {
            get {
                return ResourceManager.GetString("SN_DiodeLedCheck", resourceCulture);
            }
        }
        
        public static string SN_DirectionCheck {
            get {
                return ResourceManager.GetString("SN_DirectionCheck", resourceCulture);
            }
        }
        
        public static string SN_DownloadAzpParameters {
            get {
                return ResourceManager.GetString("SN_DownloadAzpParameters", resourceCulture);
            }
        }
        
        public static string SN_DynamicImpedance4pMeasurementCheck {
            get {
                return ResourceManager.GetString("SN_DynamicImpedance4pMeasurementCheck", resourceCulture);
            }
        }
        
        public static string SN_ElectrodeResistanceMeasurementCheck {
            get {
                return ResourceManager.GetString("SN_ElectrodeResistanceMeasurementCheck", resourceCulture);
            }
        }
        
        public static string SN_EsdIsolationResistanceMeasurementCheck {
            get {
                return ResourceManager.GetString("SN_EsdIsolationResistanceMeasurementCheck", resourceCulture);
            }
        }
        
        public static string SN_F16ClampsMeasurementCheck {
            get {
                return ResourceManager.GetString("SN_F16ClampsMeasurementCheck", resourceCulture);
            }
        }
        
        public static string SN_F1CurrentMeasurementCheck {
            get {
                return ResourceManager.GetString("SN_F1CurrentMeasurementCheck", resourceCulture);
            }
        }
        
        public static string SN_F1VoltageMeasurementCheck {
            get {
                return ResourceManager.GetString("SN_F1VoltageMeasurementCheck", resourceCulture);
            }
        }
        
        public static string SN_FanTestCheck {
            get {
                return ResourceManager.GetString("SN_FanTestCheck", resourceCulture);
            }
        }
        
        public static string SN_Finish {
            get {
                return ResourceManager.GetString("SN_Finish", resourceCulture);
            }
        }
        
        public static string SN_FlashlightCheck {
            get {
                return ResourceManager.GetString("SN_FlashlightCheck", resourceCulture);
            }
        }
        
        public static string SN_FrequencyMeasurementCheck {
            get {
                return ResourceManager.GetString("SN_FrequencyMeasurementCheck", resourceCulture);
            }
        }
        
        public static string SN_GPSCheck {
            get {
                return ResourceManager.GetString("SN_GPSCheck", resourceCulture);
            }
        }
        
        public static string SN_GroundResistanceMeasurement2ClampsCheck {
            get {
                return ResourceManager.GetString("SN_GroundResistanceMeasurement2ClampsCheck", resourceCulture);
            }
        }
        
        public static string SN_GroundResistanceMeasurementCheck {
            get {
                return ResourceManager.GetString("SN_GroundResistanceMeasurementCheck", resourceCulture);
            }
        }
        
        public static string SN_GroundResistanceMeasurementRe3PCheck {
            get {
                return ResourceManager.GetString("SN_GroundResistanceMeasurementRe3PCheck", resourceCulture);
            }
        }
        
        public static string SN_GroundResistanceMeasurementRe3PClampCheck {
            get {
                return ResourceManager.GetString("SN_GroundResistanceMeasurementRe3PClampCheck", resourceCulture);
            }
        }
        
        public static string SN_GroundResistanceMeasurementRe4PCheck {
            get {
                return ResourceManager.GetString("SN_GroundResistanceMeasurementRe4PCheck", resourceCulture);
            }
        }
        
        public static string SN_GroundResistivityMeasurementCheck {
            get {
                return ResourceManager.GetString("SN_GroundResistivityMeasurementCheck", resourceCulture);
            }
        }
        
        public static string SN_HighBandVoltometerCheck {
            get {
                return ResourceManager.GetString("SN_HighBandVoltometerCheck", resourceCulture);
            }
        }
        
        public static string SN_HighVoltageMeasurementCheck {
            get {
                return ResourceManager.GetString("SN_HighVoltageMeasurementCheck", resourceCulture);
            }
        }
        
        public static string SN_IdeltaCheck {
            get {
                return ResourceManager.GetString("SN_IdeltaCheck", resourceCulture);
            }
        }
        
        public static string SN_IdeltaClampsCheck {
            get {
                return ResourceManager.GetString("SN_IdeltaClampsCheck", resourceCulture);
            }
        }
        
        public static string SN_IecChek {
            get {
                return ResourceManager.GetString("SN_IecChek", resourceCulture);
            }
        }
        
        public static string SN_IlCheck {
            get {
                return ResourceManager.GetString("SN_IlCheck", resourceCulture);
            }
        }
        
        public static string SN_ImpedanceMeasurementAndShortCircuitCurrentIndicationCheck {
            get {
                return ResourceManager.GetString("SN_ImpedanceMeasurementAndShortCircuitCurrentIndicationCheck", resourceCulture);
            }
        }
        
        public static string SN_ImpedanceMeasurementAndShortCircuitCurrentIndicationCheck4P {
            get {
                return ResourceManager.GetString("SN_ImpedanceMeasurementAndShortCircuitCurrentIndicationCheck4P", resourceCulture);
            }
        }
        
        public static string SN_InductionModeCheck {
            get {
                return ResourceManager.GetString("SN_InductionModeCheck", resourceCulture);
            }
        }
        
        public static string SN_InfraredCalibratorCoolDown {
            get {
                return ResourceManager.GetString("SN_InfraredCalibratorCoolDown", resourceCulture);
            }
        }
        
        public static string SN_InfraredCalibratorSecondLensSet {
            get {
                return ResourceManager.GetString("SN_InfraredCalibratorSecondLensSet", resourceCulture);
            }
        }
        
        public static string SN_InfraredCalibratorSet {
            get {
                return ResourceManager.GetString("SN_InfraredCalibratorSet", resourceCulture);
            }
        }
        
        public static string SN_InfraredTemperatureCheck {
            get {
                return ResourceManager.GetString("SN_InfraredTemperatureCheck", resourceCulture);
            }
        }
        
        public static string SN_InfraredTemperatureSecondLensCheck {
            get {
                return ResourceManager.GetString("SN_InfraredTemperatureSecondLensCheck", resourceCulture);
            }
        }
        
        public static string SN_InterfaceStickerCheck {
            get {
                return ResourceManager.GetString("SN_InterfaceStickerCheck", resourceCulture);
            }
        }
        
        public static string SN_IOReadWriteCheck {
            get {
                return ResourceManager.GetString("SN_IOReadWriteCheck", resourceCulture);
            }
        }
        
        public static string SN_IpeCheck {
            get {
                return ResourceManager.GetString("SN_IpeCheck", resourceCulture);
            }
        }
        
        public static string SN_IrradiationCheck {
            get {
                return ResourceManager.GetString("SN_IrradiationCheck", resourceCulture);
            }
        }
        
        public static string SN_IsolationCheck {
            get {
                return ResourceManager.GetString("SN_IsolationCheck", resourceCulture);
            }
        }
        
        public static string SN_IsolationResistanceMeasurementAutoIso5PCheck {
            get {
                return ResourceManager.GetString("SN_IsolationResistanceMeasurementAutoIso5PCheck", resourceCulture);
            }
        }
        
        public static string SN_IsolationResistanceMeasurementAutoIsoH5PCheck {
            get {
                return ResourceManager.GetString("SN_IsolationResistanceMeasurementAutoIsoH5PCheck", resourceCulture);
            }
        }
        
        public static string SN_IsolationResistanceMeasurementCheck {
            get {
                return ResourceManager.GetString("SN_IsolationResistanceMeasurementCheck", resourceCulture);
            }
        }
        
        public static string SN_IsubCheck {
            get {
                return ResourceManager.GetString("SN_IsubCheck", resourceCulture);
            }
        }
        
        public static string SN_ItouchCheck {
            get {
                return ResourceManager.GetString("SN_ItouchCheck", resourceCulture);
            }
        }
        
        public static string SN_KTypeProbeTemperatureCheck {
            get {
                return ResourceManager.GetString("SN_KTypeProbeTemperatureCheck", resourceCulture);
            }
        }
        
        public static string SN_LaserSightingCheck {
            get {
                return ResourceManager.GetString("SN_LaserSightingCheck", resourceCulture);
            }
        }
        
        public static string SN_LightMeterCheck {
            get {
                return ResourceManager.GetString("SN_LightMeterCheck", resourceCulture);
            }
        }
        
        public static string SN_LineChangeResponseTimeCheck {
            get {
                return ResourceManager.GetString("SN_LineChangeResponseTimeCheck", resourceCulture);
            }
        }
        
        public static string SN_LoRaCheck {
            get {
                return ResourceManager.GetString("SN_LoRaCheck", resourceCulture);
            }
        }
        
        public static string SN_LoraMagnetCheck {
            get {
                return ResourceManager.GetString("SN_LoraMagnetCheck", resourceCulture);
            }
        }
        
        public static string SN_LoVoltageResistanceMeasurementCheck {
            get {
                return ResourceManager.GetString("SN_LoVoltageResistanceMeasurementCheck", resourceCulture);
            }
        }
        
        public static string SN_LowBattCheckVerification {
            get {
                return ResourceManager.GetString("SN_LowBattCheckVerification", resourceCulture);
            }
        }
        
        public static string SN_LowImpedanceMeasurementCheck {
            get {
                return ResourceManager.GetString("SN_LowImpedanceMeasurementCheck", resourceCulture);
            }
        }
        
        public static string SN_LowImpedanceMeasurementCheckTest {
            get {
                return ResourceManager.GetString("SN_LowImpedanceMeasurementCheckTest", resourceCulture);
            }
        }
        
        public static string SN_LowResistanceMeasumerentCheck {
            get {
                return ResourceManager.GetString("SN_LowResistanceMeasumerentCheck", resourceCulture);
            }
        }
        
        public static string SN_LpeRcdImpedanceAndShortCircuitCurrentIndicationCheck {
            get {
                return ResourceManager.GetString("SN_LpeRcdImpedanceAndShortCircuitCurrentIndicationCheck", resourceCulture);
            }
        }
        
        public static string SN_MemoryCheck {
            get {
                return ResourceManager.GetString("SN_MemoryCheck", resourceCulture);
            }
        }
        
        public static string SN_MeterStabilityCheck {
            get {
                return ResourceManager.GetString("SN_MeterStabilityCheck", resourceCulture);
            }
        }
        
        public static string SN_Modbus {
            get {
                return ResourceManager.GetString("SN_Modbus", resourceCulture);
            }
        }
        
        public static string SN_NoiseVoltageMeasurementCheck {
            get {
                return ResourceManager.GetString("SN_NoiseVoltageMeasurementCheck", resourceCulture);
            }
        }
        
        public static string SN_ObjectVoltageHardinessCheck {
            get {
                return ResourceManager.GetString("SN_ObjectVoltageHardinessCheck", resourceCulture);
            }
        }
        
        public static string SN_OnePoleIndicatorCheck {
            get {
                return ResourceManager.GetString("SN_OnePoleIndicatorCheck", resourceCulture);
            }
        }
        
        public static string SN_OneWiereCheck {
            get {
                return ResourceManager.GetString("SN_OneWiereCheck", resourceCulture);
            }
        }
        
        public static string SN_OtherSettings {
            get {
                return ResourceManager.GetString("SN_OtherSettings", resourceCulture);
            }
        }
        
        public static string SN_OutlookCheck {
            get {
                return ResourceManager.GetString("SN_OutlookCheck", resourceCulture);
            }
        }
        
        public static string SN_OutputVoltageCheck {
            get {
                return ResourceManager.GetString("SN_OutputVoltageCheck", resourceCulture);
            }
        }
        
        public static string SN_PhasesSequencyCheck {
            get {
                return ResourceManager.GetString("SN_PhasesSequencyCheck", resourceCulture);
            }
        }
        
        public static string SN_PowerMeasurementCheck {
            get {
                return ResourceManager.GetString("SN_PowerMeasurementCheck", resourceCulture);
            }
        }
        
        public static string SN_PowerSupplyAdapterCheck {
            get {
                return ResourceManager.GetString("SN_PowerSupplyAdapterCheck", resourceCulture);
            }
        }
        
        public static string SN_PPLineResistanceCheck {
            get {
                return ResourceManager.GetString("SN_PPLineResistanceCheck", resourceCulture);
            }
        }
        
        public static string SN_PrepareToVerificationDielectricStrength {
            get {
                return ResourceManager.GetString("SN_PrepareToVerificationDielectricStrength", resourceCulture);
            }
        }
        
        public static string SN_ProbeWireCheck {
            get {
                return ResourceManager.GetString("SN_ProbeWireCheck", resourceCulture);
            }
        }
        
        public static string SN_PVM1DCVoltageCheck {
            get {
                return ResourceManager.GetString("SN_PVM1DCVoltageCheck", resourceCulture);
            }
        }
        
        public static string SN_RadioCheck {
            get {
                return ResourceManager.GetString("SN_RadioCheck", resourceCulture);
            }
        }
        
        public static string SN_RampEndCurrentCheck {
            get {
                return ResourceManager.GetString("SN_RampEndCurrentCheck", resourceCulture);
            }
        }
        
        public static string SN_RampIsolationResistanceMeasurementCheck {
            get {
                return ResourceManager.GetString("SN_RampIsolationResistanceMeasurementCheck", resourceCulture);
            }
        }
        
        public static string SN_RampTestMeasurementCheck {
            get {
                return ResourceManager.GetString("SN_RampTestMeasurementCheck", resourceCulture);
            }
        }
        
        public static string SN_RampVoltageCheck {
            get {
                return ResourceManager.GetString("SN_RampVoltageCheck", resourceCulture);
            }
        }
        
        public static string SN_RCDCurrentInflictionCheck {
            get {
                return ResourceManager.GetString("SN_RCDCurrentInflictionCheck", resourceCulture);
            }
        }
        
        public static string SN_RCDIecCurrentInflictionCheck {
            get {
                return ResourceManager.GetString("SN_RCDIecCurrentInflictionCheck", resourceCulture);
            }
        }
        
        public static string SN_RCDNormalStateCurrentCheck {
            get {
                return ResourceManager.GetString("SN_RCDNormalStateCurrentCheck", resourceCulture);
            }
        }
        
        public static string SN_RCDTestCheck {
            get {
                return ResourceManager.GetString("SN_RCDTestCheck", resourceCulture);
            }
        }
        
        public static string SN_RCDTimeCheck {
            get {
                return ResourceManager.GetString("SN_RCDTimeCheck", resourceCulture);
            }
        }
        
        public static string SN_RCONTCheck {
            get {
                return ResourceManager.GetString("SN_RCONTCheck", resourceCulture);
            }
        }
        
        public static string SN_RCONTCurrentLimitCheck {
            get {
                return ResourceManager.GetString("SN_RCONTCurrentLimitCheck", resourceCulture);
            }
        }
        
        public static string SN_RCONTExternalPowerSupplyCheck {
            get {
                return ResourceManager.GetString("SN_RCONTExternalPowerSupplyCheck", resourceCulture);
            }
        }
        
        public static string SN_RCONTObjectVoltageHardinessCheck {
            get {
                return ResourceManager.GetString("SN_RCONTObjectVoltageHardinessCheck", resourceCulture);
            }
        }
        
        public static string SN_RCONTRBEEPObjectVoltageHardinessCheck {
            get {
                return ResourceManager.GetString("SN_RCONTRBEEPObjectVoltageHardinessCheck", resourceCulture);
            }
        }
        
        public static string SN_REGroundResistanceMeasurementCheck {
            get {
                return ResourceManager.GetString("SN_REGroundResistanceMeasurementCheck", resourceCulture);
            }
        }
        
        public static string SN_RelaysHysteresisCheck {
            get {
                return ResourceManager.GetString("SN_RelaysHysteresisCheck", resourceCulture);
            }
        }
        
        public static string SN_Report {
            get {
                return ResourceManager.GetString("SN_Report", resourceCulture);
            }
        }
        
        public static string SN_ResistanceCableRe3p {
            get {
                return ResourceManager.GetString("SN_ResistanceCableRe3p", resourceCulture);
            }
        }
        
        public static string SN_ResistanceMeasurementCheck {
            get {
                return ResourceManager.GetString("SN_ResistanceMeasurementCheck", resourceCulture);
            }
        }
        
        public static string SN_RisoCurrentLimitCheck {
            get {
                return ResourceManager.GetString("SN_RisoCurrentLimitCheck", resourceCulture);
            }
        }
        
        public static string SN_RISOObjectVoltageHardinessCheck {
            get {
                return ResourceManager.GetString("SN_RISOObjectVoltageHardinessCheck", resourceCulture);
            }
        }
        
        public static string SN_RISOPVCheck {
            get {
                return ResourceManager.GetString("SN_RISOPVCheck", resourceCulture);
            }
        }
        
        public static string SN_RlnCheck {
            get {
                return ResourceManager.GetString("SN_RlnCheck", resourceCulture);
            }
        }
        
        public static string SN_RpeCheck {
            get {
                return ResourceManager.GetString("SN_RpeCheck", resourceCulture);
            }
        }
        
        public static string SN_RpeCurrentCheck {
            get {
                return ResourceManager.GetString("SN_RpeCurrentCheck", resourceCulture);
            }
        }
        
        public static string SN_RpeVoltageCheck {
            get {
                return ResourceManager.GetString("SN_RpeVoltageCheck", resourceCulture);
            }
        }
        
        public static string SN_SDCardWriteReadCheck {
            get {
                return ResourceManager.GetString("SN_SDCardWriteReadCheck", resourceCulture);
            }
        }
        
        public static string SN_SelfTest {
            get {
                return ResourceManager.GetString("SN_SelfTest", resourceCulture);
            }
        }
        
        public static string SN_SelfTestCheck {
            get {
                return ResourceManager.GetString("SN_SelfTestCheck", resourceCulture);
            }
        }
        
        public static string SN_SerialNumberCheck {
            get {
                return ResourceManager.GetString("SN_SerialNumberCheck", resourceCulture);
            }
        }
        
        public static string SN_ShortCurrentISC {
            get {
                return ResourceManager.GetString("SN_ShortCurrentISC", resourceCulture);
            }
        }
        
        public static string SN_ShutdownAll {
            get {
                return ResourceManager.GetString("SN_ShutdownAll", resourceCulture);
            }
        }
        
        public static string SN_SideDistAntena13MeasureCheck {
            get {
                return ResourceManager.GetString("SN_SideDistAntena13MeasureCheck", resourceCulture);
            }
        }
        
        public static string SN_SideDistAntena21MeasureCheck {
            get {
                return ResourceManager.GetString("SN_SideDistAntena21MeasureCheck", resourceCulture);
            }
        }
        
        public static string SN_SideDistAntena32MeasureCheck {
            get {
                return ResourceManager.GetString("SN_SideDistAntena32MeasureCheck", resourceCulture);
            }
        }
        
        public static string SN_SignalPathsResistancesCheck {
            get {
                return ResourceManager.GetString("SN_SignalPathsResistancesCheck", resourceCulture);
            }
        }
        
        public static string SN_SoundCheck {
            get {
                return ResourceManager.GetString("SN_SoundCheck", resourceCulture);
            }
        }
        
        public static string SN_ThermalProtectionCheck {
            get {
                return ResourceManager.GetString("SN_ThermalProtectionCheck", resourceCulture);
            }
        }
        
        public static string SN_ThermometerCheck {
            get {
                return ResourceManager.GetString("SN_ThermometerCheck", resourceCulture);
            }
        }
        
        public static string SN_TimeCheck {
            get {
                return ResourceManager.GetString("SN_TimeCheck", resourceCulture);
            }
        }
        
        public static string SN_TouchElectrodeCheck {
            get {
                return ResourceManager.GetString("SN_TouchElectrodeCheck", resourceCulture);
            }
        }
        
        public static string SN_TouchVoltageMeasurementCheck {
            get {
                return ResourceManager.GetString("SN_TouchVoltageMeasurementCheck", resourceCulture);
            }
        }
        
        public static string SN_TransistorProtectionCheckVerification {
            get {
                return ResourceManager.GetString("SN_TransistorProtectionCheckVerification", resourceCulture);
            }
        }
        
        public static string SN_UBAndREGroundResistanceMeasurementCheck {
            get {
                return ResourceManager.GetString("SN_UBAndREGroundResistanceMeasurementCheck", resourceCulture);
            }
        }
        
        public static string SN_Udet {
            get {
                return ResourceManager.GetString("SN_Udet", resourceCulture);
            }
        }
        
        public static string SN_UdetItouch {
            get {
                return ResourceManager.GetString("SN_UdetItouch", resourceCulture);
            }
        }
        
        public static string SN_UdetRiso {
            get {
                return ResourceManager.GetString("SN_UdetRiso", resourceCulture);
            }
        }
        
        public static string SN_UICharecteristic {
            get {
                return ResourceManager.GetString("SN_UICharecteristic", resourceCulture);
            }
        }
        
        public static string SN_UICurve {
            get {
                return ResourceManager.GetString("SN_UICurve", resourceCulture);
            }
        }
        
        public static string SN_USBCheck {
            get {
                return ResourceManager.GetString("SN_USBCheck", resourceCulture);
            }
        }
        
        public static string SN_UstUtCheck {
            get {
                return ResourceManager.GetString("SN_UstUtCheck", resourceCulture);
            }
        }
        
        public static string SN_VerificationDielectricStrengthCheck {
            get {
                return ResourceManager.GetString("SN_VerificationDielectricStrengthCheck", resourceCulture);
            }
        }
        
        public static string SN_VoltageAcDcMeasurementCheck {
            get {
                return ResourceManager.GetString("SN_VoltageAcDcMeasurementCheck", resourceCulture);
            }
        }
        
        public static string SN_VoltageAndFrequencyMeasurementCheck {
            get {
                return ResourceManager.GetString("SN_VoltageAndFrequencyMeasurementCheck", resourceCulture);
            }
        }
        
        public static string SN_VoltageConverterEfficiencyCheck {
            get {
                return ResourceManager.GetString("SN_VoltageConverterEfficiencyCheck", resourceCulture);
            }
        }
        
        public static string SN_VoltageCurrentClampsPowerCheck {
            get {
                return ResourceManager.GetString("SN_VoltageCurrentClampsPowerCheck", resourceCulture);
            }
        }
        
        public static string SN_VoltageCurrentPowerCheck {
            get {
                return ResourceManager.GetString("SN_VoltageCurrentPowerCheck", resourceCulture);
            }
        }
        
        public static string SN_VoltageHarmonicsCheck {
            get {
                return ResourceManager.GetString("SN_VoltageHarmonicsCheck", resourceCulture);
            }
        }
        
        public static string SN_VoltageLimitCheck {
            get {
                return ResourceManager.GetString("SN_VoltageLimitCheck", resourceCulture);
            }
        }
        
        public static string SN_VoltageMeasurementCheck {
            get {
                return ResourceManager.GetString("SN_VoltageMeasurementCheck", resourceCulture);
            }
        }
        
        public static string SN_VoltageMeasurementRe2PCheck {
            get {
                return ResourceManager.GetString("SN_VoltageMeasurementRe2PCheck", resourceCulture);
            }
        }
        
        public static string SN_VoltageMeasurementRe4PCheck {
            get {
                return ResourceManager.GetString("SN_VoltageMeasurementRe4PCheck", resourceCulture);
            }
        }
        
        public static string SN_VoltageSupplyCheck {
            get {
                return ResourceManager.GetString("SN_VoltageSupplyCheck", resourceCulture);
            }
        }
        
        public static string SN_VoltmeterCurrentCheck {
            get {
                return ResourceManager.GetString("SN_VoltmeterCurrentCheck", resourceCulture);
            }
        }
        
        public static string SN_WarrantySealCheck {
            get {
                return ResourceManager.GetString("SN_WarrantySealCheck", resourceCulture);
            }
        }
        
        public static string SN_WatchDog {
            get {
                return ResourceManager.GetString("SN_WatchDog", resourceCulture);
            }
        }
        
        public static string SN_WelderVoltageMeasurementCheck {
            get {
                return ResourceManager.GetString("SN_WelderVoltageMeasurementCheck", resourceCulture);
            }
        }
        
        public static string SN_WifiCheck {
            get {
                return ResourceManager.GetString("SN_WifiCheck", resourceCulture);
            }
        }
        
        public static string SN_WiFiGPSBluetoothCheck {
            get {
                return ResourceManager.GetString("SN_WiFiGPSBluetoothCheck", resourceCulture);
            }
        }
        
        public static string SN_WnzModuleCheck {
            get {
                return ResourceManager.GetString("SN_WnzModuleCheck", resourceCulture);
            }
        }
        
        public static string SN_WS04Check {
            get {
                return ResourceManager.GetString("SN_WS04Check", resourceCulture);
            }
        }
    }
}
