/*
 * Gives each checking step a fixed string identifier as a public const field of one static class
 * that has no methods or state, so other code can only read these values. Most values are the
 * member's own name with "SN_" in front. Because they are constants, the compiler copies each
 * value into every assembly that uses it, and those assemblies must be rebuilt before a changed
 * value reaches them. CommonStepsNamesEnum names many of the same steps, but its members are
 * integers, not these strings.
 */
using System.Windows;

namespace Telbetor.CommonPrototypes;

/// <summary>
/// The class is static and has only const members, so it cannot be instantiated and each value is
/// read as CheckingStepNames.Member. Const strings can also be used as switch case labels,
/// attribute arguments and default parameter values.
/// </summary>
public static class CheckingStepNames
{
    /// <summary>
    /// A value is compared as an ordinary .NET string, and == is ordinal and case-sensitive:
    /// "SN_AUTOOFFCheck" matches this constant, but "sn_autooffcheck" does not. The enum member
    /// with the same name gives "AUTOOFFCheck" from ToString or nameof, without the "SN_" prefix,
    /// so the enum text and this value are never equal as they stand.
    /// </summary>
    public const string AUTOOFFCheck = "SN_AUTOOFFCheck";
    public const string AUTOISOCheck = "SN_AUTOISOCheck";
    public const string BatteryChargingIndicationCheck = "SN_BatteryChargingIndicationCheck";
    public const string BatteryChangeDetectorCheck = "SN_BatteryChangeDetectorCheck";
    /// <summary>
    /// Not every value ends in "Check". This one, ShutdownAll, Report, FinishChecking,
    /// OtherSettings, DefaultSettings and others do not, so the suffix alone does not show that a
    /// string is one of these step names.
    /// </summary>
    public const string Begin = "SN_Begin";
    public const string BeeperCheck = "SN_BeeperCheck";
    public const string BluetoothCheck = "SN_BluetoothCheck";
    public const string BluetoothKeyboardCheck = "SN_BluetoothKeyboardCheck";
    public const string CasingAndKeyboardQualityCheck = "SN_CasingAndKeyboardQualityCheck";
    public const string CurrentAndLowBattCheck = "SN_CurrentAndLowBattCheck";
    public const string DielectricStrengthCheck = "SN_DielectricStrengthCheck";
    public const string DiodeLedCheck = "SN_DiodeLedCheck";
    public const string VerificationDielectricStrengthCheck = "SN_VerificationDielectricStrengthCheck";
    public const string ElectrodeResistanceMeasurementCheck = "SN_ElectrodeResistanceMeasurementCheck";
    public const string GPSCheck = "SN_GPSCheck";
    public const string GroundResistanceMeasurementCheck = "SN_GroundResistanceMeasurementCheck";
    public const string GroundResistanceMeasurement2ClampsCheck = "SN_GroundResistanceMeasurement2ClampsCheck";
    public const string GroundResistanceMeasurementRe3PClampCheck = "SN_GroundResistanceMeasurementRe3PClampCheck";
    public const string GroundResistanceMeasurementRe3PCheck = "SN_GroundResistanceMeasurementRe3PCheck";
    public const string GroundResistanceMeasurementRe4PCheck = "SN_GroundResistanceMeasurementRe4PCheck";
    public const string GroundResistivityMeasurementCheck = "SN_GroundResistivityMeasurementCheck";
    public const string ImpedanceMeasurementAndShortCircuitCurrentIndicationCheck = "SN_ImpedanceMeasurementAndShortCircuitCurrentIndicationCheck";
    /// <summary>
    /// The value of ImpedanceMeasurementAndShortCircuitCurrentIndicationCheck is a prefix of this
    /// one, so a StartsWith test on the shorter value also accepts this step. Only a full equality
    /// test tells the two apart.
    /// </summary>
    public const string ImpedanceMeasurementAndShortCircuitCurrentIndicationCheck4P = "SN_ImpedanceMeasurementAndShortCircuitCurrentIndicationCheck4P";
    public const string LowImpedanceMeasurementCheck = "SN_LowImpedanceMeasurementCheck";
    public const string IsolationCheck = "SN_IsolationCheck";
    public const string LoVoltageResistanceMeasurementCheck = "SN_LoVoltageResistanceMeasurementCheck";
    public const string MemoryCheck = "SN_MemoryCheck";
    public const string OnePoleIndicatorCheck = "SN_OnePoleIndicatorCheck";
    public const string OutlookCheck = "SN_OutlookCheck";
    public const string OutputVoltageCheck = "SN_OutputVoltageCheck";
    public const string PhasesSequencyCheck = "SN_PhasesSequencyCheck";
    public const string RCDTimeCheck = "SN_RCDTimeCheck";
    public const string RCDTestCheck = "SN_RCDTestCheck";
    public const string RCONTCheck = "SN_RCONTCheck";
    public const string ResistanceMeasurementCheck = "SN_ResistanceMeasurementCheck";
    public const string RCONTRBEEPObjectVoltageHardinessCheck = "SN_RCONTRBEEPObjectVoltageHardinessCheck";
    public const string REGroundResistanceMeasurementCheck = "SN_REGroundResistanceMeasurementCheck";
    public const string RadioCheck = "SN_RadioCheck";
    public const string RampIsolationResistanceMeasurementCheck = "SN_RampIsolationResistanceMeasurementCheck";
    public const string RampVoltageCheck = "SN_RampVoltageCheck";
    public const string RpeCheck = "SN_RpeCheck";
    public const string ThermometerCheck = "SN_ThermometerCheck";
    public const string ThermalProtectionCheck = "SN_ThermalProtectionCheck";
    public const string TimeCheck = "SN_TimeCheck";
    public const string TouchElectrodeCheck = "SN_TouchElectrodeCheck";
    public const string TouchVoltageMeasurementCheck = "SN_TouchVoltageMeasurementCheck";
    public const string VoltageAndFrequencyMeasurementCheck = "SN_VoltageAndFrequencyMeasurementCheck";
    public const string USBCheck = "SN_USBCheck";
    public const string WS04Check = "SN_WS04Check";
    public const string WifiCheck = "SN_WifiCheck";
    public const string VoltageMeasurementCheck = "SN_VoltageMeasurementCheck";
    public const string VoltageMeasurementRe2PCheck = "SN_VoltageMeasurementRe2PCheck";
    public const string VoltageMeasurementRe4PCheck = "SN_VoltageMeasurementRe4PCheck";
    public const string VoltageAcDcMeasurementCheck = "SN_VoltageAcDcMeasurementCheck";
    public const string DefaultValuesCheck = "SN_DefaultValuesCheck";
    public const string DeviceConnectionAndSoftwareVersionCheck = "SN_DeviceConnectionAndSoftwareVersionCheck";
    public const string DeviceSoftwareVersionCheck = "SN_DeviceSoftwareVersionCheck";
    public const string RISOObjectVoltageHardinessCheck = "SN_RISOObjectVoltageHardinessCheck";
    public const string RCONTObjectVoltageHardinessCheck = "SN_RCONTObjectVoltageHardinessCheck";
    public const string IsolationResistanceMeasurementCheck = "SN_IsolationResistanceMeasurementCheck";
    public const string VoltageConverterEfficiencyCheck = "SN_VoltageConverterEfficiencyCheck";
    public const string CapacityCheck = "SN_CapacityCheck";
    public const string RCDCurrentInflictionCheck = "SN_RCDCurrentInflictionCheck";
    public const string RCDNormalStateCurrentCheck = "SN_RCDNormalStateCurrentCheck";
    public const string PowerMeasurementCheck = "SN_PowerMeasurementCheck";
    public const string CurrentMeasurementCheck = "SN_CurrentMeasurementCheck";
    public const string LightMeterCheck = "SN_LightMeterCheck";
    public const string CableClampsShieldedCheck = "SN_CableClampsShieldedCheck";
    public const string CurrentConsumptionCheck = "SN_CurrentConsumptionCheck";
    public const string PowerSupplyAdapterCheck = "SN_PowerSupplyAdapterCheck";
    public const string PrepareToVerificationDielectricStrength = "SN_PrepareToVerificationDielectricStrength";
    public const string DCVoltageMeasurementCheck = "SN_DCVoltageMeasurementCheck";
    public const string ACVoltageMeasurementCheck = "SN_ACVoltageMeasurementCheck";
    public const string ACVoltageTriangleMeasurementCheck = "SN_ACVoltageTriangleMeasurementCheck";
    public const string FrequencyMeasurementCheck = "SN_FrequencyMeasurementCheck";
    public const string C4CurrentMeasurementCheck = "SN_C4CurrentMeasurementCheck";
    public const string F1CurrentMeasurementCheck = "SN_F1CurrentMeasurementCheck";
    public const string C4VoltageMeasurementCheck = "SN_C4VoltageMeasurementCheck";
    public const string F1VoltageMeasurementCheck = "SN_F1VoltageMeasurementCheck";
    public const string ShutdownAll = "SN_ShutdownAll";
    public const string SerialNumberCheck = "SN_SerialNumberCheck";
    public const string CompletePackageCheck = "SN_CompletePackageCheck";
    public const string VoltageSupplyCheck = "SN_VoltageSupplyCheck";
    public const string ConnectedAccessoriesCheck = "SN_ConnectedAccessoriesCheck";
    public const string FlashlightCheck = "SN_FlashlightCheck";
    public const string IsubCheck = "SN_IsubCheck";
    public const string IdeltaCheck = "SN_IdeltaCheck";
    public const string IdeltaClampsCheck = "SN_IdeltaClampsCheck";
    public const string ItouchCheck = "SN_ItouchCheck";
    public const string RpeCurrentCheck = "CH_RpeCurrentCheck"; 
    public const string RpeVoltageCheck = "SN_RpeVoltageCheck";
    /// <summary>
    /// "SN_Udet" (the Udet constant declared further down) is a prefix of this value and of
    /// "SN_UdetItouch". A prefix match on it therefore picks up three different steps.
    /// </summary>
    public const string UdetRiso = "SN_UdetRiso";
    public const string UdetItouch = "SN_UdetItouch"; 
    public const string RlnCheck = "SN_RlnCheck";
    public const string IecCheck = "SN_IecCheck";
    public const string IpeCheck = "SN_IpeCheck";
    public const string DeviceConnectionCheck = "SN_DeviceConnectionCheck";
    public const string DeviceConnectionPqCheck = "SN_DeviceConnectionPqCheck";
    public const string VoltageCurrentClampsPowerCheck = "SN_VoltageCurrentClampsPowerCheck";
    public const string VoltageCurrentPowerCheck = "SN_VoltageCurrentPowerCheck";
    public const string OtherSettings = "SN_OtherSettings";
    public const string RCDIecCurrentInflictionCheck = "SN_RCDIecCurrentInflictionCheck";
    public const string SelfTestCheck = "SN_SelfTestCheck";
    public const string VoltmeterCurrentCheck = "SN_VoltmeterCurrentCheck";
    public const string WnzModuleCheck = "SN_WnzModuleCheck";
    public const string LpeRcdImpedanceAndShortCircuitCurrentIndicationCheck = "SN_LpeRcdImpedanceAndShortCircuitCurrentIndicationCheck";
    public const string IlCheck = "SN_IlCheck";
    public const string WelderVoltageMeasurementCheck = "SN_WelderVoltageMeasurementCheck";
    public const string F16ClampsMeasurementCheck = "SN_F16ClampsMeasurementCheck";
    public const string ContactlessVoltageIndicator = "SN_ContactlessVoltageIndicator";
    public const string Udet = "SN_Udet";
    public const string RampEndCurrentCheck = "SN_RampEndCurrentCheck";
    public const string SignalPathsResistanceCheck = "SN_SignalPathsResistanceCheck";
    public const string PPLineResistanceCheck = "SN_PPLineResistanceCheck";
    public const string CPLineCheck = "SN_CPLineCheck";
    public const string LineChangeResponseTimeCheck = "SN_LineChangeResponseTimeCheck";
    public const string RelaysHysteresisCheck = "SN_RelaysHysteresisCheck";
    public const string Report = "SN_Report";
    public const string FinishChecking = "SN_FinishChecking";
    public const string CorrectRelaysSettingCheck = "SN_CorrectRelaysSettingCheck";
    public const string DCClampsMeasurementCheck = "SN_DCClampsMeasurementCheck";
    public const string NoiseVoltageMeasurementCheck = "SN_NoiseVoltageMeasurementCheck";
    public const string DecadeZeroCheck = "SN_DecadeZeroCheck";
    public const string ResistanceCableRe3p = "SN_ResistanceCableRe3p";
    public const string DynamicImpedance4PMeasurementCheck = "SN_DynamicImpedance4PMeasurementCheck";
    public const string DefaultSettingsCheck = "SN_DefaultSettingsCheck";
    public const string ShortCurrentISC = "SN_ShortCurrentISC";
    public const string LoRaCheck = "SN_LoRaCheck";
    public const string LoraMagnetCheck = "SN_LoraMagnetCheck";
    public const string RCONTCurrentLimitCheck = "SN_RCONTCurrentLimitCheck";
    public const string RISOCurrentLimitCheck = "SN_RISOCurrentLimitCheck";
    public const string RIOSPVCheck = "SN_RISOPVCheck";
    public const string VoltageLimitCheck = "SN_VoltageLimitCheck";
    /// <summary>
    /// This value starts with the full value of LowImpedanceMeasurementCheck and differs from it
    /// only by the trailing "Test", so prefix matching on the shorter one also hits this step.
    /// </summary>
    public const string LowImpedanceMeasurementCheckTest = "SN_LowImpedanceMeasurementCheckTest";
    public const string CasingQualityCheck = "SN_CasingAndKeyboardQualityCheck";
    public const string HighVoltageMeasurementCheck = "SN_HighVoltageMeasurementCheck";
    public const string ClampsSerialNumberCheck = "SN_ClampsSerialNumberCheck";
    public const string EsdIsolationResistanceMeasurementCheck = "SN_EsdIsolationResistanceMeasurementCheck";
    public const string IsolationResistanceMeasurementAutoIso5PCheck = "SN_IsolationResistanceMeasurementAutoIso5PCheck";
    public const string IsolationResistanceMeasurementAutoIsoH5PCheck = "SN_IsolationResistanceMeasurementAutoIsoH5PCheck";
    /// <summary>
    /// This value differs from DefaultSettingsCheck only by the missing "Check" suffix and is a
    /// prefix of it. It is also separate from DefaultValuesCheck. All three are distinct strings,
    /// so each must be matched by exact equality.
    /// </summary>
    public const string DefaultSettings = "SN_DefaultSettings";
    /// <summary>
    /// Contains or EndsWith on the part after "SN_" of REGroundResistanceMeasurementCheck, or of
    /// GroundResistanceMeasurementCheck, also matches this value. For example,
    /// "SN_UBAndREGroundResistanceMeasurementCheck" ends with "REGroundResistanceMeasurementCheck".
    /// </summary>
    public const string UBAndREGroundResistanceMeasurementCheck = "SN_UBAndREGroundResistanceMeasurementCheck";
    public const string LowBattCheckVerification = "SN_LowBattCheckVerification";
    public const string IrradiationCheck = "SN_IrradiationCheck";
    public const string AngleCheck = "SN_AngleCheck";
    public const string DirectionCheck = "SN_DirectionCheck";
    public const string LowResistanceMeasumerentCheck = "SN_LowResistanceMeasumerentCheck";
    public const string IOReadWriteCheck = "SN_IOReadWriteCheck";
    public const string InfraredTemperatureCheck = "SN_InfraredTemperatureCheck";
    public const string InfraredCalibratorSet = "SN_InfraredCalibratorSet";
    public const string InfraredCalibratorCoolDown = "SN_InfraredCalibratorCoolDown";
    public const string LaserSightingCheck = "SN_LaserSightingCheck";
    public const string KTypeProbeTemperatureCheck = "SN_KTypeProbeTemperatureCheck";
    public const string BuzzerAndFlashLightsCheck = "SN_BuzzerAndFlashLightsCheck";
    public const string SDCardWriteReadCheck = "SN_SDCardWriteReadCheck";
    public const string AlarmCheck = "SN_AlarmCheck";
    public const string WiFiGPSBluetoothCheck = "SN_WiFiGPSBluetoothCheck";
    public const string InfraredTemperatureSecondLensCheck = "SN_InfraredTemperatureSecondLensCheck";
    public const string InfraredCalibratorSecondLensSet = "SN_InfraredCalibratorSecondLensSet";
    public const string ProbeWireCheck = "SN_ProbeWireCheck";
    public const string VoltageHarmonicsCheck = "SN_VotlageHarmonicsCheck";
    public const string UstUtCheck = "SN_UstUtCheck";
    public const string ObjectVoltageHardinessCheck = "SN_ObjectVoltageHardinessCheck";
    public const string InterfaceStickerCheck = "SN_InterfaceStickerCheck";
    public const string CurrentHarmonicsCheck = "SN_CurrentHarmonicsCheck";
    public const string TransistorProtectionCheckVerification = "SN_TransistorProtectionCheckVerification";
    public const string BodySerialNumberCheck = "SN_BodySerialNumberCheck";
    public const string PVM1DCVoltageCheck = "SN_PVM1DCVoltageCheck";
    public const string ClampModeCheck = "SN_ClampModeCheck";
    /// <summary>
    /// The matching member in CommonStepsNamesEnum is named InductionModeCheck. Pairing enum names
    /// with these constant names by text therefore does not connect the two.
    /// </summary>
    public const string InductionMode = "SN_InductionMode";
    /// <summary>
    /// Each of the five antenna groups (depth, adjustment, angle, current, side distance) has three
    /// constants, declared in the order 32, 13, 21, and CommonStepsNamesEnum has members with the
    /// same names. The depth, angle, current and side-distance groups spell "Antena" in both name
    /// and value, so a text search for "Antenna" finds only the adjustment group.
    /// </summary>
    public const string DeepAntena32MeasumerentCheck = "SN_DeepAntena32MeasumerentCheck";
    public const string DeepAntena13MeasumerentCheck = "SN_DeepAntena13MeasumerentCheck";
    public const string DeepAntena21MeasumerentCheck = "SN_DeepAntena21MeasumerentCheck";
    public const string Antenna32AdjustmentCheck = "SN_Antenna32AdjustmentCheck";
    public const string Antenna13AdjustmentCheck = "SN_Antenna13AdjustmentCheck";
    public const string Antenna21AdjustmentCheck = "SN_Antenna21AdjustmentCheck";
    public const string AngleAntena32MeasureCheck = "SN_AngleAntena32MeasureCheck";
    public const string AngleAntena13MeasureCheck = "SN_AngleAntena13MeasureCheck";
    public const string AngleAntena21MeasureCheck = "SN_AngleAntena21MeasureCheck";
    public const string CurrentAntena32MeasureCheck = "SN_CurrentAntena32MeasureCheck";
    public const string CurrentAntena13MeasureCheck = "SN_CurrentAntena13MeasureCheck";
    public const string CurrentAntena21MeasureCheck = "SN_CurrentAntena21MeasureCheck";
    public const string SideDistAntena32MeasureCheck = "SN_SideDistAntena32MeasureCheck";
    public const string SideDistAntena13MeasureCheck = "SN_SideDistAntena13MeasureCheck";
    public const string SideDistAntena21MeasureCheck = "SN_SideDistAntena21MeasureCheck";
    public const string BluetoothDeviceNameCheck = "SN_BluetoothDeviceNameCheck";
    public const string MeterStabilityCheck = "SN_MeterStabilityCheck";
    public const string SoundCheck = "SN_SoundCheck";
    public const string WarrantySealCheck = "SN_WarrantySealCheck";
    public const string FanTestCheck = "SN_FanTestCheck";
    public const string HighBandVoltometerCheck = "SN_HighBandVoltometerCheck";
    public const string OneWiereCheck = "SN_OneWiereCheck";
    public const string DigitalInputCheck = "SN_DigitalInputCheck";
    public const string WatchDog = "SN_WatchDog";
    /// <summary>
    /// For members whose enum name matches exactly, the value can be derived from the enum. For
    /// example, "SN_" + nameof(CommonStepsNamesEnum.Modbus) gives "SN_Modbus", the same as this
    /// constant.
    /// </summary>
    public const string Modbus = "SN_Modbus";
    public const string BatteryVoltage = "SN_BatteryVoltage";
    public const string UICurve = "SN_UICurve";
    /// <summary>
    /// Adding a constant here changes no existing value, because each value is its own literal. In
    /// CommonStepsNamesEnum, by contrast, inserting a member before others renumbers every implicit
    /// value after it.
    /// </summary>
    public const string CommunicationInterfaces = "SN_CommunicationInterfaces";
}
