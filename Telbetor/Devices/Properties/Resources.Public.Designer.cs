namespace Telbetor.Devices.Properties {
    /// <summary>
    ///   Класс ресурса со строгой типизацией для поиска локализованных строк и пр.
    /// </summary>
    // Этот класс создан автоматически классом StronglyTypedResourceBuilder
    // с помощью такого средства, как ResGen или Visual Studio.
    // Чтобы добавить или удалить член, измените файл .ResX и снова запустите ResGen
    // с параметром /str или перестройте свой проект VS.
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "17.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public class Resources {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal Resources() {
        }
        
        /// <summary>
        ///   Возвращает кэшированный экземпляр ResourceManager, использованный этим классом.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Telbetor.Devices.Properties.Resources", typeof(Resources).Assembly);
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
        public static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        
        public static string C_Ammeter {
            get {
                return ResourceManager.GetString("C_Ammeter", resourceCulture);
            }
        }
        
        public static string C_AutoIsoTester {
            get {
                return ResourceManager.GetString("C_AutoIsoTester", resourceCulture);
            }
        }
        
        public static string C_AZP1 {
            get {
                return ResourceManager.GetString("C_AZP1", resourceCulture);
            }
        }
        
        public static string C_Calibrator {
            get {
                return ResourceManager.GetString("C_Calibrator", resourceCulture);
            }
        }
        
        public static string C_CapacityDecade {
            get {
                return ResourceManager.GetString("C_CapacityDecade", resourceCulture);
            }
        }
        
        public static string C_CategoryDevices {
            get {
                return ResourceManager.GetString("C_CategoryDevices", resourceCulture);
            }
        }
        
        public static string C_ControllerSettings {
            get {
                return ResourceManager.GetString("C_ControllerSettings", resourceCulture);
            }
        }
        
        public static string C_ControllerSettingsDesc {
            get {
                return ResourceManager.GetString("C_ControllerSettingsDesc", resourceCulture);
            }
        }
        
        public static string C_DeviceController {
            get {
                return ResourceManager.GetString("C_DeviceController", resourceCulture);
            }
        }
        
        public static string C_DeviceControllerDesc {
            get {
                return ResourceManager.GetString("C_DeviceControllerDesc", resourceCulture);
            }
        }
        
        public static string C_DeviceName {
            get {
                return ResourceManager.GetString("C_DeviceName", resourceCulture);
            }
        }
        
        public static string C_DeviceSerialNumber {
            get {
                return ResourceManager.GetString("C_DeviceSerialNumber", resourceCulture);
            }
        }
        
        public static string C_DeviceSettings {
            get {
                return ResourceManager.GetString("C_DeviceSettings", resourceCulture);
            }
        }
        
        public static string C_FunctionGenerator {
            get {
                return ResourceManager.GetString("C_FunctionGenerator", resourceCulture);
            }
        }
        
        public static string C_HelmholzDriver {
            get {
                return ResourceManager.GetString("C_HelmholzDriver", resourceCulture);
            }
        }
        
        public static string C_HidIdentityPath {
            get {
                return ResourceManager.GetString("C_HidIdentityPath", resourceCulture);
            }
        }
        
        public static string C_HidIdentityPathDesc {
            get {
                return ResourceManager.GetString("C_HidIdentityPathDesc", resourceCulture);
            }
        }
        
        public static string C_HighVoltageSupply {
            get {
                return ResourceManager.GetString("C_HighVoltageSupply", resourceCulture);
            }
        }
        
        public static string C_HVResistanceDecade {
            get {
                return ResourceManager.GetString("C_HVResistanceDecade", resourceCulture);
            }
        }
        
        public static string C_HVStandardResistor {
            get {
                return ResourceManager.GetString("C_HVStandardResistor", resourceCulture);
            }
        }
        
        public static string C_ImpactResistanceDecade {
            get {
                return ResourceManager.GetString("C_ImpactResistanceDecade", resourceCulture);
            }
        }
        
        public static string C_InfraredCalibrator {
            get {
                return ResourceManager.GetString("C_InfraredCalibrator", resourceCulture);
            }
        }
        
        public static string C_KnobPositioner {
            get {
                return ResourceManager.GetString("C_KnobPositioner", resourceCulture);
            }
        }
        
        public static string C_LinearPowerSupply {
            get {
                return ResourceManager.GetString("C_LinearPowerSupply", resourceCulture);
            }
        }
        
        public static string C_LoopResistanceDecade {
            get {
                return ResourceManager.GetString("C_LoopResistanceDecade", resourceCulture);
            }
        }
        
        public static string C_Luxmeter {
            get {
                return ResourceManager.GetString("C_Luxmeter", resourceCulture);
            }
        }
        
        public static string C_LVResistanceDecade {
            get {
                return ResourceManager.GetString("C_LVResistanceDecade", resourceCulture);
            }
        }
        
        public static string C_ManualDeviceName {
            get {
                return ResourceManager.GetString("C_ManualDeviceName", resourceCulture);
            }
        }
        
        public static string C_ManualVoltageTester {
            get {
                return ResourceManager.GetString("C_ManualVoltageTester", resourceCulture);
            }
        }
        
        public static string C_MultiCalibrator {
            get {
                return ResourceManager.GetString("C_MultiCalibrator", resourceCulture);
            }
        }
        
        public static string C_Multimeter {
            get {
                return ResourceManager.GetString("C_Multimeter", resourceCulture);
            }
        }
        
        public static string C_Ohmmeter {
            get {
                return ResourceManager.GetString("C_Ohmmeter", resourceCulture);
            }
        }
        
        public static string C_Oscilloscope {
            get {
                return ResourceManager.GetString("C_Oscilloscope", resourceCulture);
            }
        }
        
        public static string C_PATCalibrator {
            get {
                return ResourceManager.GetString("C_PATCalibrator", resourceCulture);
            }
        }
        
        public static string C_PortName {
            get {
                return ResourceManager.GetString("C_PortName", resourceCulture);
            }
        }
        
        public static string C_PortNameDesc {
            get {
                return ResourceManager.GetString("C_PortNameDesc", resourceCulture);
            }
        }
        
        public static string C_PowerResistanceDecade {
            get {
                return ResourceManager.GetString("C_PowerResistanceDecade", resourceCulture);
            }
        }
        
        public static string C_PQMCalibrator {
            get {
                return ResourceManager.GetString("C_PQMCalibrator", resourceCulture);
            }
        }
        
        public static string C_RCDSimulator {
            get {
                return ResourceManager.GetString("C_RCDSimulator", resourceCulture);
            }
        }
        
        public static string C_ReferenceInductance {
            get {
                return ResourceManager.GetString("C_ReferenceInductance", resourceCulture);
            }
        }
        
        public static string C_SerialNumber {
            get {
                return ResourceManager.GetString("C_SerialNumber", resourceCulture);
            }
        }
        
        public static string C_SerialNumberDesc {
            get {
                return ResourceManager.GetString("C_SerialNumberDesc", resourceCulture);
            }
        }
        
        public static string C_SignalTower {
            get {
                return ResourceManager.GetString("C_SignalTower", resourceCulture);
            }
        }
        
        public static string C_SoilElectrodeSimulator {
            get {
                return ResourceManager.GetString("C_SoilElectrodeSimulator", resourceCulture);
            }
        }
        
        public static string C_SolarSimulator {
            get {
                return ResourceManager.GetString("C_SolarSimulator", resourceCulture);
            }
        }
        
        public static string C_StandardResistor {
            get {
                return ResourceManager.GetString("C_StandardResistor", resourceCulture);
            }
        }
        
        public static string C_ThreePhaseCalibrator {
            get {
                return ResourceManager.GetString("C_ThreePhaseCalibrator", resourceCulture);
            }
        }
        
        public static string C_Unclassified {
            get {
                return ResourceManager.GetString("C_Unclassified", resourceCulture);
            }
        }
        
        public static string C_VisaIdentityPath {
            get {
                return ResourceManager.GetString("C_VisaIdentityPath", resourceCulture);
            }
        }
        
        public static string C_VisaIdentityPathDesc {
            get {
                return ResourceManager.GetString("C_VisaIdentityPathDesc", resourceCulture);
            }
        }
        
        public static string C_VoltageCell {
            get {
                return ResourceManager.GetString("C_VoltageCell", resourceCulture);
            }
        }
        
        public static string C_VoltageTester {
            get {
                return ResourceManager.GetString("C_VoltageTester", resourceCulture);
            }
        }
        
        public static string E_AdcErrorException {
            get {
                return ResourceManager.GetString("E_AdcErrorException", resourceCulture);
            }
        }
        
        public static string E_CommandRefused {
            get {
                return ResourceManager.GetString("E_CommandRefused", resourceCulture);
            }
        }
        
        public static string E_DeviceModulReset {
            get {
                return ResourceManager.GetString("E_DeviceModulReset", resourceCulture);
            }
        }
        
        public static string E_DeviceNeedUpdate {
            get {
                return ResourceManager.GetString("E_DeviceNeedUpdate", resourceCulture);
            }
        }
        
        public static string E_DeviceUnsecured {
            get {
                return ResourceManager.GetString("E_DeviceUnsecured", resourceCulture);
            }
        }
        
        public static string E_I2CErrorException {
            get {
                return ResourceManager.GetString("E_I2CErrorException", resourceCulture);
            }
        }
        
        public static string E_MemmoryWriteErrorException {
            get {
                return ResourceManager.GetString("E_MemmoryWriteErrorException", resourceCulture);
            }
        }
        
        public static string E_MemoryCrcErrorException {
            get {
                return ResourceManager.GetString("E_MemoryCrcErrorException", resourceCulture);
            }
        }
        
        public static string E_NoDeviceName {
            get {
                return ResourceManager.GetString("E_NoDeviceName", resourceCulture);
            }
        }
        
        public static string E_NoPeOrDeviceDamaged {
            get {
                return ResourceManager.GetString("E_NoPeOrDeviceDamaged", resourceCulture);
            }
        }
        
        public static string E_NoSerialNumber {
            get {
                return ResourceManager.GetString("E_NoSerialNumber", resourceCulture);
            }
        }
        
        public static string E_OneWireErrorException {
            get {
                return ResourceManager.GetString("E_OneWireErrorException", resourceCulture);
            }
        }
        
        public static string E_OperationInterrupted {
            get {
                return ResourceManager.GetString("E_OperationInterrupted", resourceCulture);
            }
        }
        
        public static string E_ProgramErrorException {
            get {
                return ResourceManager.GetString("E_ProgramErrorException", resourceCulture);
            }
        }
        
        public static string E_RequiredDeviceMissing {
            get {
                return ResourceManager.GetString("E_RequiredDeviceMissing", resourceCulture);
            }
        }
        
        public static string E_RpeErrorException {
            get {
                return ResourceManager.GetString("E_RpeErrorException", resourceCulture);
            }
        }
        
        public static string E_StabilisationError {
            get {
                return ResourceManager.GetString("E_StabilisationError", resourceCulture);
            }
        }
        
        public static string E_SupplyErrorException {
            get {
                return ResourceManager.GetString("E_SupplyErrorException", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованное отображение AgilentSchemaImage.
        /// </summary>
        public static global::System.Drawing.Bitmap I_AgilentSchemaImage {
            get {
                object obj = ResourceManager.GetObject("I_AgilentSchemaImage", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Ищет локализованное отображение CalmetSchemaImage.
        /// </summary>
        public static global::System.Drawing.Bitmap I_CalmetSchemaImage {
            get {
                object obj = ResourceManager.GetObject("I_CalmetSchemaImage", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Ищет локализованное отображение FlukeSchemaImage.
        /// </summary>
        public static global::System.Drawing.Bitmap I_FlukeSchemaImage {
            get {
                object obj = ResourceManager.GetObject("I_FlukeSchemaImage", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Ищет локализованное отображение KeithleySchemaImage.
        /// </summary>
        public static global::System.Drawing.Bitmap I_KeithleySchemaImage {
            get {
                object obj = ResourceManager.GetObject("I_KeithleySchemaImage", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Ищет локализованное отображение MotechLPSSchemaImage.
        /// </summary>
        public static global::System.Drawing.Bitmap I_MotechLPSSchemaImage {
            get {
                object obj = ResourceManager.GetObject("I_MotechLPSSchemaImage", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        public static string M_CalibrationDate {
            get {
                return ResourceManager.GetString("M_CalibrationDate", resourceCulture);
            }
        }
        
        public static string M_ConnectionSetWith {
            get {
                return ResourceManager.GetString("M_ConnectionSetWith", resourceCulture);
            }
        }
        
        public static string M_GettingDeviceAdditionalInformations {
            get {
                return ResourceManager.GetString("M_GettingDeviceAdditionalInformations", resourceCulture);
            }
        }
        
        public static string M_InvalidDeviceParameterName {
            get {
                return ResourceManager.GetString("M_InvalidDeviceParameterName", resourceCulture);
            }
        }
        
        public static string M_InvalidDeviceParameterType {
            get {
                return ResourceManager.GetString("M_InvalidDeviceParameterType", resourceCulture);
            }
        }
        
        public static string M_InvalidUserInterfaceForThisTypeOfDeviceController {
            get {
                return ResourceManager.GetString("M_InvalidUserInterfaceForThisTypeOfDeviceController", resourceCulture);
            }
        }
        
        public static string M_MeterDidNotStart {
            get {
                return ResourceManager.GetString("M_MeterDidNotStart", resourceCulture);
            }
        }
        
        public static string M_NoBackgroundWorkerProvided {
            get {
                return ResourceManager.GetString("M_NoBackgroundWorkerProvided", resourceCulture);
            }
        }
        
        public static string M_NoDeviceControllerSpecified {
            get {
                return ResourceManager.GetString("M_NoDeviceControllerSpecified", resourceCulture);
            }
        }
        
        public static string M_NoDeviceName {
            get {
                return ResourceManager.GetString("M_NoDeviceName", resourceCulture);
            }
        }
        
        public static string M_NoDeviceSerialNumber {
            get {
                return ResourceManager.GetString("M_NoDeviceSerialNumber", resourceCulture);
            }
        }
        
        public static string M_NoHidSelected {
            get {
                return ResourceManager.GetString("M_NoHidSelected", resourceCulture);
            }
        }
        
        public static string M_NoSerialPortSelected {
            get {
                return ResourceManager.GetString("M_NoSerialPortSelected", resourceCulture);
            }
        }
        
        public static string M_NoVisaSelected {
            get {
                return ResourceManager.GetString("M_NoVisaSelected", resourceCulture);
            }
        }
        
        public static string M_Operating {
            get {
                return ResourceManager.GetString("M_Operating", resourceCulture);
            }
        }
        
        public static string M_OperationComplete {
            get {
                return ResourceManager.GetString("M_OperationComplete", resourceCulture);
            }
        }
        
        public static string M_Order {
            get {
                return ResourceManager.GetString("M_Order", resourceCulture);
            }
        }
        
        public static string M_PCBVersion {
            get {
                return ResourceManager.GetString("M_PCBVersion", resourceCulture);
            }
        }
        
        public static string M_SoftVersion {
            get {
                return ResourceManager.GetString("M_SoftVersion", resourceCulture);
            }
        }
        
        public static string M_SpecifyDeviceParameters {
            get {
                return ResourceManager.GetString("M_SpecifyDeviceParameters", resourceCulture);
            }
        }
        
        public static string M_TestingDeviceControllerSettings {
            get {
                return ResourceManager.GetString("M_TestingDeviceControllerSettings", resourceCulture);
            }
        }
    }
}
