namespace Telbetor.CommonPrototypes;

/// <summary>
/// Members take implicit values from their position, so inserting or reordering members changes the
/// number of every later member. Any stored or transmitted numbers would then refer to different
/// steps.
/// </summary>
public enum CommonStepsNamesEnum
{
    ACVoltageMeasurementCheck,
    ACVoltageTriangleMeasurementCheck,
    AngleCheck,
    AUTOISOCheck,
    AUTOOFFCheck,
    BeeperCheck,
    BatteryChargingIndicationCheck,
    Begin,
    BluetoothCheck,
    BluetoothKeyboardCheck,
    BuzzerAndFlashLightsCheck,
    C4CurrentMeasurementCheck,
    C4VoltageMeasurementCheck,
    CableClampsShieldedCheck,
    CapacityCheck,
    CasingAndKeyboardQualityCheck,
    CompletePackageCheck,
    ConnectedAccessoriesCheck,
    CurrentAndLowBattCheck,
    CurrentConsumptionCheck,
    CurrentMeasurementCheck,
    DCVoltageMeasurementCheck,
    DefaultValuesCheck,
    DeviceConnectionCheck,
    DeviceConnectionPqCheck,
    DeviceConnectionAndSoftwareVersionCheck,
    DeviceSoftwareVersionCheck,
    DielectricStrengthCheck,
    DiodeLedCheck,
    DirectionCheck,
    VerificationDielectricStrengthCheck,
    FlashlightCheck,
    F1CurrentMeasurementCheck,
    F1VoltageMeasurementCheck,
    FrequencyMeasurementCheck,
    GPSCheck,
    GroundResistanceMeasurementCheck,
    GroundResistanceMeasurement2ClampsCheck,
    GroundResistanceMeasurementRe3PClampCheck,
    GroundResistanceMeasurementRe4PCheck,
    GroundResistivityMeasurementCheck,
    IdeltaCheck,
    IdeltaClampsCheck,
    ImpedanceMeasurementAndShortCircuitCurrentIndicationCheck,
    ImpedanceMeasurementAndShortCircuitCurrentIndicationCheck4P,
    IlCheck,
    IrradiationCheck,
    LpeRcdImpedanceAndShortCircuitCurrentIndicationCheck,
    IsolationCheck,
    IsolationResistanceMeasurementCheck,
    EsdIsolationResistanceMeasurementCheck,
    IsubCheck,
    ItouchCheck,
    LightMeterCheck,
    LoVoltageResistanceMeasurementCheck,
    LowImpedanceMeasurementCheck,
    LowImpedanceMeasurementCheckTest,
    MemoryCheck,
    OutlookCheck,
    OnePoleIndicatorCheck,
    OutputVoltageCheck,
    OtherSettings,
    PhasesSequencyCheck,
    PowerMeasurementCheck,
    PowerSupplyAdapterCheck,
    PrepareToVerificationDielectricStrength,
    RadioCheck,
    /// <summary>
    /// There is no CheckingStepNames constant named RampTestMeasurementCheck, so converting this
    /// member by name finds no step string.
    /// </summary>
    RampTestMeasurementCheck,
    RampVoltageCheck,
    RampEndCurrentCheck,
    RlnCheck,
    RpeCheck,
    RpeVoltageCheck,
    /// <summary>
    /// This member matches a constant whose value uses the "CH_" prefix, so building the string as
    /// "SN_" plus the member name gives a different value.
    /// </summary>
    RpeCurrentCheck,
    RCDCurrentInflictionCheck,
    RCDIecCurrentInflictionCheck,
    RCDNormalStateCurrentCheck,
    RCDTimeCheck,
    RCDTestCheck,
    RCONTCheck,
    RCONTObjectVoltageHardinessCheck,
    RCONTRBEEPObjectVoltageHardinessCheck,
    REGroundResistanceMeasurementCheck,
    ResistanceMeasurementCheck,
    RISOObjectVoltageHardinessCheck,
    SignalPathsResistanceCheck,
    SerialNumberCheck,
    SelfTestCheck,
    ShutdownAll,
    ThermometerCheck,
    ThermalProtectionCheck,
    TimeCheck,
    TouchElectrodeCheck,
    TouchVoltageMeasurementCheck,
    UdetRiso,
    UdetItouch,
    USBCheck,
    VoltageAndFrequencyMeasurementCheck,
    VoltageConverterEfficiencyCheck,
    VoltageMeasurementCheck,
    VoltageMeasurementRe4PCheck,
    VoltageMeasurementRe2PCheck,
    VoltageAcDcMeasurementCheck,
    VoltageSupplyCheck,
    VoltmeterCurrentCheck,
    WifiCheck,
    WS04Check,
    IecCheck,
    IpeCheck,
    VoltageCurrentClampsPowerCheck,
    VoltageCurrentPowerCheck,
    WelderVoltageMeasurementCheck,
    WnzModuleCheck,
    F16ClampsMeasurementCheck,
    ContactlessVoltageIndicator,             // Wykrywacz napięcia
    Udet,
    PPLineResistanceCheck,
    CPLineCheck,
    LineChangeResponseTimeCheck,
    RelaysHysteresisCheck,   
    FinishChecking,
    Report,
    CorrectRelaysSettingCheck,
    DCClampsMeasurementCheck,
    NoiseVoltageMeasurementCheck,
    DecadeZeroCheck,
    ResistanceCableRe3p,
    DynamicImpedance4PMeasurementCheck,
    /// <summary>
    /// This member is placed far from the other GroundResistanceMeasurement members, so sorting or
    /// regrouping it would renumber everything after its current position.
    /// </summary>
    GroundResistanceMeasurementRe3PCheck,
    BatteryChangeDetectorCheck,
    DefaultSettingsCheck,
    ShortCurrentISC,
    LoRaCheck,
    RCONTCurrentLimitCheck,
    RISOCurrentLimitCheck,
    /// <summary>
    /// The matching constant is named RIOSPVCheck with the value "SN_RISOPVCheck", so neither the
    /// name nor the value can be derived from this member.
    /// </summary>
    RISO_PV_Check,
    /// <summary>
    /// There is no constant with this name in CheckingStepNames, so a lookup by name returns
    /// nothing.
    /// </summary>
    GroundResistanceElectrodeMeasurementCheck,
    VoltageLimitCheck,
    /// <summary>
    /// This maps by name to a constant whose string equals CasingAndKeyboardQualityCheck, so two
    /// enum members lead to the same step string.
    /// </summary>
    CasingQualityCheck,
    HighVoltageMeasurementCheck,
    ClampsSerialNumberCheck,
    IsolationResistanceMeasurementAutoIso5PCheck,
    IsolationResistanceMeasurementAutoIsoH5PCheck,
    DefaultSettings,    
    UBAndREGroundResistanceMeasurementCheck,
    LowBattCheckVerification,              // Weryfikacja niskiego napięcia baterii
    TransistorProtectionCheckVerification, // Weryfikacja tranzystorowego zabezpieczenia przeciwporażeniowego
    LowResistanceMeasumerentCheck,         // Pomiar rezystancji metodą małego napięcia
    IOReadWriteCheck,                      // Sprawdzanie wejść/wyjsć
    InfraredTemperatureCheck,              // Pomiar temperatury termometrem
    InfraredTemperatureSecondLensCheck,      // Pomiar temperatury termometrem(sonda z druga soczwewica)
    InfraredCalibratorSet,                 // Ustawienie Kalibratora temperatury(dla pierwszej soczewicy)
    InfraredCalibratorSecondLensSet,                 // Ustawienie Kalibratora temperatury(dla drugiej soczewicy))
    InfraredCalibratorCoolDown,            // Odczekaj aż kalibrator ostygnie
    LaserSightingCheck,                    // Sprawdzenie poprawności naprowadzania laserowego
    KTypeProbeTemperatureCheck,            // Pomiar temperatury termoparą typu K
    SDCardWriteReadCheck,                  // Zapis/odczyt karty SD
    AlarmCheck,                            // Sprawdzenie alarmu
    WiFiGPSBluetoothCheck,                 // Sprawdzenie komunikacji w WiFi/BLuetooth/GPS
    ProbeWireCheck,                        // Sprawdzenie przewodu pomiarowego
    UstUtCheck,                            // Test rejestratora jakości napięcia
    ObjectVoltageHardinessCheck,           // Sprawdzenie ochrony RCON i RISO przed uszkodzeniem podczas pomiaru w instalacji o napięciu odbiegającym od normy
    InterfaceStickerCheck,                 // Montaż naklejki na interfejs
    VoltageHarmonicsCheck,                 // Pomiar harmoniczncyh napięcia
    CurrentHarmonicsCheck,                 // Pomiar harmonicznych prądu
    BodySerialNumberCheck,                 // Sprawdzenie SKD (numeru seryjnego korpusu)
    PVM1DCVoltageCheck,                    // Pomiar napięcia stałego za pomocą pomiar. wtyk. chwytaka 1920
    ClampModeCheck,
    /// <summary>
    /// This is InductionModeCheck, but the constant is named InductionMode, so a direct name match
    /// fails.
    /// </summary>
    InductionModeCheck,                    // Tryb pracy pulsującej
    DeepAntena32MeasumerentCheck,          // Pomiar głębokości nadajnika 32
    DeepAntena13MeasumerentCheck,          // Pomiar głębokości nadajnika 13
    DeepAntena21MeasumerentCheck,          // Pomiar głębokości nadajnika 21

    /// <summary>
    /// The Antenna members use the spelling "Antenna", while the Deep, Angle, Current and SideDist
    /// members use "Antena". These spellings must match the constant names exactly for lookup by
    /// name to work.
    /// </summary>
    Antenna32AdjustmentCheck,              // Sprawdzenie wykrywania nadajnika 32
    Antenna13AdjustmentCheck,              // Sprawdzenie wykrywania nadajnika 13
    Antenna21AdjustmentCheck,              // Sprawdzenie wykrywania nadajnika 21

    AngleAntena32MeasureCheck,             // Pomiar odchylenia kątowego nadajnika 32
    AngleAntena13MeasureCheck,             // Pomiar odchylenia kątowego nadajnika 13
    AngleAntena21MeasureCheck,             // Pomiar odchylenia kątowego nadajnika 21

    CurrentAntena32MeasureCheck,           // Weryfikacja prądu odpowiadającemu wskazaniu 'battery'
    CurrentAntena13MeasureCheck,           // Weryfikacja prądu odpowiadającemu wskazaniu 'battery'
    CurrentAntena21MeasureCheck,           // Weryfikacja prądu odpowiadającemu wskazaniu 'battery'

    SideDistAntena32MeasureCheck,          // Pomiar odległości bocznej nadajnika 32
    SideDistAntena13MeasureCheck,          // Pomiar odległości bocznej nadajnika 13
    SideDistAntena21MeasureCheck,          // Pomiar odległości bocznej nadajnika 21

    BluetoothDeviceNameCheck,

    MeterStabilityCheck,
    SoundCheck,                            // Kalibracja fonometr - sprawdzenie wskazania
    WarrantySealCheck,                     // Trwałość bezpieczeństwa gwarancyjnego
    FanTestCheck,                          // Sprawdzenie nawiewu
    HighBandVoltometerCheck,               // Pomiar napięcia za pomocą woltomierza AR6020
    OneWiereCheck,                         // OneWire
    DigitalInputCheck,                     // DigitalInput
    WatchDog,                              // Watch dog
    Modbus,                                // Modbus
    BatteryVoltage,                          // BatteryWaltage
    UICurve,
    CommunicationInterfaces,
    /// <summary>
    /// New members are safest added after this last entry, because appending leaves the numbers of
    /// all existing members unchanged.
    /// </summary>
    LoraMagnetCheck

}
