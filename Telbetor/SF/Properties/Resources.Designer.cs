namespace Telbetor.SF.Properties {
    /// <summary>
    ///   Klasa zasobu fortyzowanego itp.
    /// </summary>
    // Ta klasa została automatycznie wygenerowana przez narzędzie StronglyTypedResourceBuilder
    // klasa za pomocą narzędzia takiego jak ResGen lub Visual Studio.
    // Aby dodać lub usunąć element członkowski, edytuj plik .ResX, a następnie ponownie uruchom narzędzie ResGen
    // z opcją /str lub ponownie utwórz projekt programu VS.
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "17.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public class Resources {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;

        internal Resources() {
        }

        /// <summary>
        ///   Zwraca zbuforowane wystąpienie ResourceManager używane przez tę klasę.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Telbetor.SF.Properties.Resources", typeof(Resources).Assembly);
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

        public static string C_AdditionalInformations {
            get {
                return ResourceManager.GetString("C_AdditionalInformations", resourceCulture);
            }
        }
        public static string C_AdditionalInformationsPlace {
            get {
                return ResourceManager.GetString("C_AdditionalInformationsPlace", resourceCulture);
            }
        }
        
        public static string C_ArchiveAccess {
            get {
                return ResourceManager.GetString("C_ArchiveAccess", resourceCulture);
            }
        }
        
        public static string C_AutomaticTestDevicesSettings {
            get {
                return ResourceManager.GetString("C_AutomaticTestDevicesSettings", resourceCulture);
            }
        }
        
        public static string C_Cancel {
            get {
                return ResourceManager.GetString("C_Cancel", resourceCulture);
            }
        }
        
        public static string C_CategoryData {
            get {
                return ResourceManager.GetString("C_CategoryData", resourceCulture);
            }
        }
        
        public static string C_CategoryDevices {
            get {
                return ResourceManager.GetString("C_CategoryDevices", resourceCulture);
            }
        }
        
        public static string C_CategorySession {
            get {
                return ResourceManager.GetString("C_CategorySession", resourceCulture);
            }
        }
        
        public static string C_CentralDataStoreAccess {
            get {
                return ResourceManager.GetString("C_CentralDataStoreAccess", resourceCulture);
            }
        }
        
        public static string C_CheckingVariant {
            get {
                return ResourceManager.GetString("C_CheckingVariant", resourceCulture);
            }
        }
        
        public static string C_ClosingApplication {
            get {
                return ResourceManager.GetString("C_ClosingApplication", resourceCulture);
            }
        }
        
        public static string C_ConnectionError {
            get {
                return ResourceManager.GetString("C_ConnectionError", resourceCulture);
            }
        }
        
        public static string C_ConnectToDatabase {
            get {
                return ResourceManager.GetString("C_ConnectToDatabase", resourceCulture);
            }
        }
        
        public static string C_ControllerAutodetection {
            get {
                return ResourceManager.GetString("C_ControllerAutodetection", resourceCulture);
            }
        }
        
        public static string C_ControllerSettingsAutodetection {
            get {
                return ResourceManager.GetString("C_ControllerSettingsAutodetection", resourceCulture);
            }
        }
        
        public static string C_ControllerSettingsTest {
            get {
                return ResourceManager.GetString("C_ControllerSettingsTest", resourceCulture);
            }
        }
        
        public static string C_Correct {
            get {
                return ResourceManager.GetString("C_Correct", resourceCulture);
            }
        }
        
        public static string C_DatabaseConnectionTest {
            get {
                return ResourceManager.GetString("C_DatabaseConnectionTest", resourceCulture);
            }
        }
        
        public static string C_DatabaseDefaultSettings {
            get {
                return ResourceManager.GetString("C_DatabaseDefaultSettings", resourceCulture);
            }
        }
        
        public static string C_DataExternalAccessDisabled {
            get {
                return ResourceManager.GetString("C_DataExternalAccessDisabled", resourceCulture);
            }
        }
        
        public static string C_DataExternalAccessEnabled {
            get {
                return ResourceManager.GetString("C_DataExternalAccessEnabled", resourceCulture);
            }
        }
        
        public static string C_DataStoreAccessType {
            get {
                return ResourceManager.GetString("C_DataStoreAccessType", resourceCulture);
            }
        }
        
        public static string C_DataStoreAccessTypeDesc {
            get {
                return ResourceManager.GetString("C_DataStoreAccessTypeDesc", resourceCulture);
            }
        }
        
        public static string C_Description {
            get {
                return ResourceManager.GetString("C_Description", resourceCulture);
            }
        }
        
        public static string C_DeselectAll {
            get {
                return ResourceManager.GetString("C_DeselectAll", resourceCulture);
            }
        }
        
        public static string C_DeviceName {
            get {
                return ResourceManager.GetString("C_DeviceName", resourceCulture);
            }
        }
        
        public static string C_Devices {
            get {
                return ResourceManager.GetString("C_Devices", resourceCulture);
            }
        }
        
        public static string C_DevicesFunctionalitySettings {
            get {
                return ResourceManager.GetString("C_DevicesFunctionalitySettings", resourceCulture);
            }
        }
        
        public static string C_DevicesFunctionalitySettingsDesc {
            get {
                return ResourceManager.GetString("C_DevicesFunctionalitySettingsDesc", resourceCulture);
            }
        }
        
        public static string C_DisconnectFromDatabase {
            get {
                return ResourceManager.GetString("C_DisconnectFromDatabase", resourceCulture);
            }
        }
        
        public static string C_EnvironmentParameters {
            get {
                return ResourceManager.GetString("C_EnvironmentParameters", resourceCulture);
            }
        }
        
        public static string C_Error {
            get {
                return ResourceManager.GetString("C_Error", resourceCulture);
            }
        }
        
        public static string C_ErrorDescription {
            get {
                return ResourceManager.GetString("C_ErrorDescription", resourceCulture);
            }
        }
        
        public static string C_ExternalDataAccessType {
            get {
                return ResourceManager.GetString("C_ExternalDataAccessType", resourceCulture);
            }
        }
        
        public static string C_ExternalDataAccessTypeDesc {
            get {
                return ResourceManager.GetString("C_ExternalDataAccessTypeDesc", resourceCulture);
            }
        }
        
        public static string C_FilterOutUnfinished {
            get {
                return ResourceManager.GetString("C_FilterOutUnfinished", resourceCulture);
            }
        }
        
        public static string C_ForceIncorrectSessionResult {
            get {
                return ResourceManager.GetString("C_ForceIncorrectSessionResult", resourceCulture);
            }
        }
        
        public static string C_Further {
            get {
                return ResourceManager.GetString("C_Further", resourceCulture);
            }
        }
        
        public static string C_Humidity {
            get {
                return ResourceManager.GetString("C_Humidity", resourceCulture);
            }
        }
        
        public static string C_Incorrect {
            get {
                return ResourceManager.GetString("C_Incorrect", resourceCulture);
            }
        }
        
        public static string C_LackOfOrder {
            get {
                return ResourceManager.GetString("C_LackOfOrder", resourceCulture);
            }
        }
        
        public static string C_LocalDataStoreAccess {
            get {
                return ResourceManager.GetString("C_LocalDataStoreAccess", resourceCulture);
            }
        }
        
        public static string C_LocalTime {
            get {
                return ResourceManager.GetString("C_LocalTime", resourceCulture);
            }
        }
        
        public static string C_Log {
            get {
                return ResourceManager.GetString("C_Log", resourceCulture);
            }
        }
        
        public static string C_MeasurementInSeries {
            get {
                return ResourceManager.GetString("C_MeasurementInSeries", resourceCulture);
            }
        }
        
        public static string C_Modified {
            get {
                return ResourceManager.GetString("C_Modified", resourceCulture);
            }
        }

        public static string C_None {
            get {
                return ResourceManager.GetString("C_None", resourceCulture);
            }
        }

        public static string C_OK {
            get {
                return ResourceManager.GetString("C_OK", resourceCulture);
            }
        }
        
        public static string C_OperationIndex {
            get {
                return ResourceManager.GetString("C_OperationIndex", resourceCulture);
            }
        }
        
        public static string C_OrderNumber {
            get {
                return ResourceManager.GetString("C_OrderNumber", resourceCulture);
            }
        }
        
        public static string C_PatternTextValue {
            get {
                return ResourceManager.GetString("C_PatternTextValue", resourceCulture);
            }
        }
        
        public static string C_PatternValue {
            get {
                return ResourceManager.GetString("C_PatternValue", resourceCulture);
            }
        }
        
        public static string C_Pause {
            get {
                return ResourceManager.GetString("C_Pause", resourceCulture);
            }
        }
        
        public static string C_Preview {
            get {
                return ResourceManager.GetString("C_Preview", resourceCulture);
            }
        }
        
        public static string C_Print {
            get {
                return ResourceManager.GetString("C_Print", resourceCulture);
            }
        }
        
        public static string C_QualityInformationPlace {
            get {
                return ResourceManager.GetString("C_QualityInformationPlace", resourceCulture);
            }
        }
        
        public static string C_QuantityInformation {
            get {
                return ResourceManager.GetString("C_QuantityInformation", resourceCulture);
            }
        }
        
        public static string C_Reason {
            get {
                return ResourceManager.GetString("C_Reason", resourceCulture);
            }
        }
        
        public static string C_RemoteDataStoreName {
            get {
                return ResourceManager.GetString("C_RemoteDataStoreName", resourceCulture);
            }
        }
        
        public static string C_RemoteDataStoreNameDesc {
            get {
                return ResourceManager.GetString("C_RemoteDataStoreNameDesc", resourceCulture);
            }
        }
        
        public static string C_ReportAfterBreakdown {
            get {
                return ResourceManager.GetString("C_ReportAfterBreakdown", resourceCulture);
            }
        }
        
        public static string C_Result {
            get {
                return ResourceManager.GetString("C_Result", resourceCulture);
            }
        }
        
        public static string C_SelectAll {
            get {
                return ResourceManager.GetString("C_SelectAll", resourceCulture);
            }
        }
        
        public static string C_SelectArchiveAccess {
            get {
                return ResourceManager.GetString("C_SelectArchiveAccess", resourceCulture);
            }
        }
        
        public static string C_Selected {
            get {
                return ResourceManager.GetString("C_Selected", resourceCulture);
            }
        }
        
        public static string C_SelectionOrder {
            get {
                return ResourceManager.GetString("C_SelectionOrder", resourceCulture);
            }
        }
        
        public static string C_SerialNumber {
            get {
                return ResourceManager.GetString("C_SerialNumber", resourceCulture);
            }
        }
        
        public static string C_ServerDateTime {
            get {
                return ResourceManager.GetString("C_ServerDateTime", resourceCulture);
            }
        }
        
        public static string C_ServerPath {
            get {
                return ResourceManager.GetString("C_ServerPath", resourceCulture);
            }
        }
        
        public static string C_ServerPathDesc {
            get {
                return ResourceManager.GetString("C_ServerPathDesc", resourceCulture);
            }
        }
        
        public static string C_ServerTime {
            get {
                return ResourceManager.GetString("C_ServerTime", resourceCulture);
            }
        }
        
        public static string C_Session {
            get {
                return ResourceManager.GetString("C_Session", resourceCulture);
            }
        }
        
        public static string C_SessionId {
            get {
                return ResourceManager.GetString("C_SessionId", resourceCulture);
            }
        }
        
        public static string C_SessionParametersSetInfo {
            get {
                return ResourceManager.GetString("C_SessionParametersSetInfo", resourceCulture);
            }
        }
        
        public static string C_SessionStart {
            get {
                return ResourceManager.GetString("C_SessionStart", resourceCulture);
            }
        }
        
        public static string C_SessionStop {
            get {
                return ResourceManager.GetString("C_SessionStop", resourceCulture);
            }
        }
        
        public static string C_SetId {
            get {
                return ResourceManager.GetString("C_SetId", resourceCulture);
            }
        }
        
        public static string C_SetName {
            get {
                return ResourceManager.GetString("C_SetName", resourceCulture);
            }
        }
        
        public static string C_SettingsForDataStoreAccess {
            get {
                return ResourceManager.GetString("C_SettingsForDataStoreAccess", resourceCulture);
            }
        }
        
        public static string C_SettingsForDataStoreAccessDesc {
            get {
                return ResourceManager.GetString("C_SettingsForDataStoreAccessDesc", resourceCulture);
            }
        }
        
        public static string C_SettingsForSessionMeasumerentsInSeries {
            get {
                return ResourceManager.GetString("C_SettingsForSessionMeasumerentsInSeries", resourceCulture);
            }
        }
        
        public static string C_SettingsForSessionMeasumerentsInSeriesDesc {
            get {
                return ResourceManager.GetString("C_SettingsForSessionMeasumerentsInSeriesDesc", resourceCulture);
            }
        }
        
        public static string C_SettingsForSessionShowUncertanityCalculation {
            get {
                return ResourceManager.GetString("C_SettingsForSessionShowUncertanityCalculation", resourceCulture);
            }
        }
        
        public static string C_SettingsForSessionShowUncertanityCalculationDesc {
            get {
                return ResourceManager.GetString("C_SettingsForSessionShowUncertanityCalculationDesc", resourceCulture);
            }
        }
        
        public static string C_ShowHideAll {
            get {
                return ResourceManager.GetString("C_ShowHideAll", resourceCulture);
            }
        }
        
        public static string C_Skip {
            get {
                return ResourceManager.GetString("C_Skip", resourceCulture);
            }
        }
        
        public static string C_TelbetorSessionVersion {
            get {
                return ResourceManager.GetString("C_TelbetorSessionVersion", resourceCulture);
            }
        }
        
        public static string C_StageName {
            get {
                return ResourceManager.GetString("C_StageName", resourceCulture);
            }
        }
        
        public static string C_StagesDetails {
            get {
                return ResourceManager.GetString("C_StagesDetails", resourceCulture);
            }
        }
        
        public static string C_Start {
            get {
                return ResourceManager.GetString("C_Start", resourceCulture);
            }
        }
        
        public static string C_Stop {
            get {
                return ResourceManager.GetString("C_Stop", resourceCulture);
            }
        }
        
        public static string C_SystemTime {
            get {
                return ResourceManager.GetString("C_SystemTime", resourceCulture);
            }
        }
        
        public static string C_Temperature {
            get {
                return ResourceManager.GetString("C_Temperature", resourceCulture);
            }
        }
        
        public static string C_Time {
            get {
                return ResourceManager.GetString("C_Time", resourceCulture);
            }
        }
        
        public static string C_UnknownUserLogin {
            get {
                return ResourceManager.GetString("C_UnknownUserLogin", resourceCulture);
            }
        }
        
        public static string C_Upload {
            get {
                return ResourceManager.GetString("C_Upload", resourceCulture);
            }
        }
        
        public static string C_UploadReport {
            get {
                return ResourceManager.GetString("C_UploadReport", resourceCulture);
            }
        }
        
        public static string C_User {
            get {
                return ResourceManager.GetString("C_User", resourceCulture);
            }
        }
        
        public static string C_UserDesc {
            get {
                return ResourceManager.GetString("C_UserDesc", resourceCulture);
            }
        }
        
        public static string C_Warranty {
            get {
                return ResourceManager.GetString("C_Warranty", resourceCulture);
            }
        }
        
        public static string C_Workstation {
            get {
                return ResourceManager.GetString("C_Workstation", resourceCulture);
            }
        }
        
        public static string C_WorkstationParameters {
            get {
                return ResourceManager.GetString("C_WorkstationParameters", resourceCulture);
            }
        }
        
        public static string E_CalibratorTypeNotImplemented {
            get {
                return ResourceManager.GetString("E_CalibratorTypeNotImplemented", resourceCulture);
            }
        }
        
        public static string E_InputParameterOutOfRange {
            get {
                return ResourceManager.GetString("E_InputParameterOutOfRange", resourceCulture);
            }
        }
        
        public static string E_LowSupplyVoltage {
            get {
                return ResourceManager.GetString("E_LowSupplyVoltage", resourceCulture);
            }
        }
        
        public static string E_SupplyIsNotCalibrated {
            get {
                return ResourceManager.GetString("E_SupplyIsNotCalibrated", resourceCulture);
            }
        }
        
        public static string E_TooHighSupplyVoltage {
            get {
                return ResourceManager.GetString("E_TooHighSupplyVoltage", resourceCulture);
            }
        }
        
        public static string E_TooLowSupplyVoltage {
            get {
                return ResourceManager.GetString("E_TooLowSupplyVoltage", resourceCulture);
            }
        }
        
        public static string E_WrongSupplyCondition {
            get {
                return ResourceManager.GetString("E_WrongSupplyCondition", resourceCulture);
            }
        }
        
        public static System.Drawing.Bitmap I_AutodetectionDeviceSettings {
            get {
                object obj = ResourceManager.GetObject("I_AutodetectionDeviceSettings", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap I_AutodetectSettings {
            get {
                object obj = ResourceManager.GetObject("I_AutodetectSettings", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap I_AutotestSettings {
            get {
                object obj = ResourceManager.GetObject("I_AutotestSettings", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap I_ClearLeft {
            get {
                object obj = ResourceManager.GetObject("I_ClearLeft", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap I_Connect {
            get {
                object obj = ResourceManager.GetObject("I_Connect", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap I_ConnectToDatabase {
            get {
                object obj = ResourceManager.GetObject("I_ConnectToDatabase", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap I_Disconnect {
            get {
                object obj = ResourceManager.GetObject("I_Disconnect", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap I_DisconnectFromDatabase {
            get {
                object obj = ResourceManager.GetObject("I_DisconnectFromDatabase", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap I_FaceGreen {
            get {
                object obj = ResourceManager.GetObject("I_FaceGreen", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap I_FaceRed {
            get {
                object obj = ResourceManager.GetObject("I_FaceRed", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap I_FaceYellow {
            get {
                object obj = ResourceManager.GetObject("I_FaceYellow", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap I_FilterOut {
            get {
                object obj = ResourceManager.GetObject("I_FilterOut", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap I_Hide {
            get {
                object obj = ResourceManager.GetObject("I_Hide", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap I_HideAll {
            get {
                object obj = ResourceManager.GetObject("I_HideAll", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap I_HighVoltage {
            get {
                object obj = ResourceManager.GetObject("I_HighVoltage", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap I_LoadFile {
            get {
                object obj = ResourceManager.GetObject("I_LoadFile", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap I_PauseSession {
            get {
                object obj = ResourceManager.GetObject("I_PauseSession", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap I_Print {
            get {
                object obj = ResourceManager.GetObject("I_Print", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap I_PrintPreview {
            get {
                object obj = ResourceManager.GetObject("I_PrintPreview", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap I_Reports {
            get {
                object obj = ResourceManager.GetObject("I_Reports", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap I_Rewind {
            get {
                object obj = ResourceManager.GetObject("I_Rewind", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap I_RunSession {
            get {
                object obj = ResourceManager.GetObject("I_RunSession", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap I_SaveFile {
            get {
                object obj = ResourceManager.GetObject("I_SaveFile", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap I_SetInfo {
            get {
                object obj = ResourceManager.GetObject("I_SetInfo", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap I_Show {
            get {
                object obj = ResourceManager.GetObject("I_Show", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap I_ShowAll {
            get {
                object obj = ResourceManager.GetObject("I_ShowAll", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap I_Telbetor {
            get {
                object obj = ResourceManager.GetObject("I_Telbetor", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap I_StopSession {
            get {
                object obj = ResourceManager.GetObject("I_StopSession", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap I_SynchroniseWithDatabase {
            get {
                object obj = ResourceManager.GetObject("I_SynchroniseWithDatabase", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap I_TestSettings {
            get {
                object obj = ResourceManager.GetObject("I_TestSettings", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static string M_ActualState {
            get {
                return ResourceManager.GetString("M_ActualState", resourceCulture);
            }
        }
        
        public static string M_ApplicationExitWarning {
            get {
                return ResourceManager.GetString("M_ApplicationExitWarning", resourceCulture);
            }
        }
        
        public static string M_ApplicationWillBeClosed {
            get {
                return ResourceManager.GetString("M_ApplicationWillBeClosed", resourceCulture);
            }
        }
        
        public static string M_AreYouSure {
            get {
                return ResourceManager.GetString("M_AreYouSure", resourceCulture);
            }
        }
        
        public static string M_AutodetectionIsNotSupportedFor {
            get {
                return ResourceManager.GetString("M_AutodetectionIsNotSupportedFor", resourceCulture);
            }
        }
        
        public static string M_AutodetectSettings {
            get {
                return ResourceManager.GetString("M_AutodetectSettings", resourceCulture);
            }
        }
        
        public static string M_AutodetectSingleDeviceSettings {
            get {
                return ResourceManager.GetString("M_AutodetectSingleDeviceSettings", resourceCulture);
            }
        }
        
        public static string M_CannotContinueDueToDevicesSettingsTestFailure {
            get {
                return ResourceManager.GetString("M_CannotContinueDueToDevicesSettingsTestFailure", resourceCulture);
            }
        }
        
        public static string M_CannotLoadSessionParameters {
            get {
                return ResourceManager.GetString("M_CannotLoadSessionParameters", resourceCulture);
            }
        }
        
        public static string M_CannotLoadSessionSettingsUsingDefault {
            get {
                return ResourceManager.GetString("M_CannotLoadSessionSettingsUsingDefault", resourceCulture);
            }
        }
        
        public static string M_CannotLoadWorkstationParameters {
            get {
                return ResourceManager.GetString("M_CannotLoadWorkstationParameters", resourceCulture);
            }
        }
        
        public static string M_CannotSaveDownloadedSessionParameters {
            get {
                return ResourceManager.GetString("M_CannotSaveDownloadedSessionParameters", resourceCulture);
            }
        }
        
        public static string M_CannotSaveDownloadedWorkstationParameters {
            get {
                return ResourceManager.GetString("M_CannotSaveDownloadedWorkstationParameters", resourceCulture);
            }
        }
        
        public static string M_CannotSaveSessionInformation {
            get {
                return ResourceManager.GetString("M_CannotSaveSessionInformation", resourceCulture);
            }
        }
        
        public static string M_CannotSaveSessionInformationToDatabase {
            get {
                return ResourceManager.GetString("M_CannotSaveSessionInformationToDatabase", resourceCulture);
            }
        }
        
        public static string M_CannotTestThisController {
            get {
                return ResourceManager.GetString("M_CannotTestThisController", resourceCulture);
            }
        }
        
        public static string M_CertificateCanBePrinted {
            get {
                return ResourceManager.GetString("M_CertificateCanBePrinted", resourceCulture);
            }
        }
        
        public static string M_CertificateCantBePrinted {
            get {
                return ResourceManager.GetString("M_CertificateCantBePrinted", resourceCulture);
            }
        }
        
        public static string M_ChargerSupply {
            get {
                return ResourceManager.GetString("M_ChargerSupply", resourceCulture);
            }
        }
        
        public static string M_CheckingForSessionParametersUpdates {
            get {
                return ResourceManager.GetString("M_CheckingForSessionParametersUpdates", resourceCulture);
            }
        }
        
        public static string M_CheckingForWorkstationParametersUpdates {
            get {
                return ResourceManager.GetString("M_CheckingForWorkstationParametersUpdates", resourceCulture);
            }
        }
        
        public static string M_ClosingDeviceAccessError {
            get {
                return ResourceManager.GetString("M_ClosingDeviceAccessError", resourceCulture);
            }
        }
        
        public static string M_ContinousTest {
            get {
                return ResourceManager.GetString("M_ContinousTest", resourceCulture);
            }
        }
        
        public static string M_ContinueWork {
            get {
                return ResourceManager.GetString("M_ContinueWork", resourceCulture);
            }
        }
        
        public static string M_Correct {
            get {
                return ResourceManager.GetString("M_Correct", resourceCulture);
            }
        }
        
        public static string M_CouldNotDeleteSessionInfoFor {
            get {
                return ResourceManager.GetString("M_CouldNotDeleteSessionInfoFor", resourceCulture);
            }
        }
        
        public static string M_CouldNotLoadSessionInfoFrom {
            get {
                return ResourceManager.GetString("M_CouldNotLoadSessionInfoFrom", resourceCulture);
            }
        }
        
        public static string M_CouldNotUploadSessionInfoFor {
            get {
                return ResourceManager.GetString("M_CouldNotUploadSessionInfoFor", resourceCulture);
            }
        }
        
        public static string M_CV {
            get {
                return ResourceManager.GetString("M_CV", resourceCulture);
            }
        }
        
        public static string M_DatabaseConnectionCheck {
            get {
                return ResourceManager.GetString("M_DatabaseConnectionCheck", resourceCulture);
            }
        }
        
        public static string M_DeclarationCanBePrinted {
            get {
                return ResourceManager.GetString("M_DeclarationCanBePrinted", resourceCulture);
            }
        }
        
        public static string M_DetectingSettingsFor {
            get {
                return ResourceManager.GetString("M_DetectingSettingsFor", resourceCulture);
            }
        }
        
        public static string M_DeviceSerialNumber {
            get {
                return ResourceManager.GetString("M_DeviceSerialNumber", resourceCulture);
            }
        }
        
        public static string M_DeviceSettingsTestFailure {
            get {
                return ResourceManager.GetString("M_DeviceSettingsTestFailure", resourceCulture);
            }
        }
        
        public static string M_DeviceSoftwareVersion {
            get {
                return ResourceManager.GetString("M_DeviceSoftwareVersion", resourceCulture);
            }
        }
        
        public static string M_DeviceTypeName {
            get {
                return ResourceManager.GetString("M_DeviceTypeName", resourceCulture);
            }
        }
        
        public static string M_DeviceUnsecuredDetected {
            get {
                return ResourceManager.GetString("M_DeviceUnsecuredDetected", resourceCulture);
            }
        }
        
        public static string M_DontSend {
            get {
                return ResourceManager.GetString("M_DontSend", resourceCulture);
            }
        }
        
        public static string M_DownloadedNewSessionInputParameters {
            get {
                return ResourceManager.GetString("M_DownloadedNewSessionInputParameters", resourceCulture);
            }
        }
        
        public static string M_DownloadedNewWorkstationParameters {
            get {
                return ResourceManager.GetString("M_DownloadedNewWorkstationParameters", resourceCulture);
            }
        }
        
        public static string M_EnterOrderNumber {
            get {
                return ResourceManager.GetString("M_EnterOrderNumber", resourceCulture);
            }
        }
        
        public static string M_EnvironmentParametersWarning {
            get {
                return ResourceManager.GetString("M_EnvironmentParametersWarning", resourceCulture);
            }
        }
        
        public static string M_ErrorOccurredDuringSavingProblem {
            get {
                return ResourceManager.GetString("M_ErrorOccurredDuringSavingProblem", resourceCulture);
            }
        }
        
        public static string M_ErrorsOccurredDuringSessionInfoUpload {
            get {
                return ResourceManager.GetString("M_ErrorsOccurredDuringSessionInfoUpload", resourceCulture);
            }
        }
        
        public static string M_Excessive {
            get {
                return ResourceManager.GetString("M_Excessive", resourceCulture);
            }
        }
        
        public static string M_Expected {
            get {
                return ResourceManager.GetString("M_Expected", resourceCulture);
            }
        }
        
        public static string M_Failure {
            get {
                return ResourceManager.GetString("M_Failure", resourceCulture);
            }
        }
        
        public static string M_GettingDeviceInformation {
            get {
                return ResourceManager.GetString("M_GettingDeviceInformation", resourceCulture);
            }
        }
        
        public static string M_GettingEnvironmentParameters {
            get {
                return ResourceManager.GetString("M_GettingEnvironmentParameters", resourceCulture);
            }
        }
        
        public static string M_Incorrect {
            get {
                return ResourceManager.GetString("M_Incorrect", resourceCulture);
            }
        }
        
        public static string M_IncorrectDate {
            get {
                return ResourceManager.GetString("M_IncorrectDate", resourceCulture);
            }
        }
        
        public static string M_IncorrectMeasurmentValueInfinity {
            get {
                return ResourceManager.GetString("M_IncorrectMeasurmentValueInfinity", resourceCulture);
            }
        }
        
        public static string M_IncorrectNumericValue {
            get {
                return ResourceManager.GetString("M_IncorrectNumericValue", resourceCulture);
            }
        }
        
        public static string M_IncorrectNumericValue1 {
            get {
                return ResourceManager.GetString("M_IncorrectNumericValue1", resourceCulture);
            }
        }

        public static string M_IncorrectSerialNumber {
            get {
                return ResourceManager.GetString("M_IncorrectSerialNumber", resourceCulture);
            }
        }

        public static string M_InvalidTimeDifference {
            get {
                return ResourceManager.GetString("M_InvalidTimeDifference", resourceCulture);
            }
        }
        
        public static string M_LoggingOff {
            get {
                return ResourceManager.GetString("M_LoggingOff", resourceCulture);
            }
        }
        
        public static string M_LoginRequired {
            get {
                return ResourceManager.GetString("M_LoginRequired", resourceCulture);
            }
        }
        
        public static string M_ManualDevicesQuestion {
            get {
                return ResourceManager.GetString("M_ManualDevicesQuestion", resourceCulture);
            }
        }
        
        public static string M_Missing {
            get {
                return ResourceManager.GetString("M_Missing", resourceCulture);
            }
        }
        
        public static string M_MissingParameteres {
            get {
                return ResourceManager.GetString("M_MissingParameteres", resourceCulture);
            }
        }
        
        public static string M_NoConnectionToImpulsServer {
            get {
                return ResourceManager.GetString("M_NoConnectionToImpulsServer", resourceCulture);
            }
        }
        
        public static string M_NoSessionInformationToUpload {
            get {
                return ResourceManager.GetString("M_NoSessionInformationToUpload", resourceCulture);
            }
        }
        
        public static string M_NoStepAdditionalResultInformation {
            get {
                return ResourceManager.GetString("M_NoStepAdditionalResultInformation", resourceCulture);
            }
        }
        
        public static string M_NumericValue {
            get {
                return ResourceManager.GetString("M_NumericValue", resourceCulture);
            }
        }
        
        public static string M_OK {
            get {
                return ResourceManager.GetString("M_OK", resourceCulture);
            }
        }
        
        public static string M_OpeningDeviceAccessFailed {
            get {
                return ResourceManager.GetString("M_OpeningDeviceAccessFailed", resourceCulture);
            }
        }
        
        public static string M_OracleSoftwareInstalledVersion {
            get {
                return ResourceManager.GetString("M_OracleSoftwareInstalledVersion", resourceCulture);
            }
        }
        
        public static string M_OracleSoftwareVersionIncorrect {
            get {
                return ResourceManager.GetString("M_OracleSoftwareVersionIncorrect", resourceCulture);
            }
        }
        
        public static string M_PassFail {
            get {
                return ResourceManager.GetString("M_PassFail", resourceCulture);
            }
        }
        
        public static string M_PatternNotFound {
            get {
                return ResourceManager.GetString("M_PatternNotFound", resourceCulture);
            }
        }
        
        public static string M_PleaseSpecifyDataStoragePlaceAttribute {
            get {
                return ResourceManager.GetString("M_PleaseSpecifyDataStoragePlaceAttribute", resourceCulture);
            }
        }
        
        public static string M_PleaseSpecifyDeviceMeasurement {
            get {
                return ResourceManager.GetString("M_PleaseSpecifyDeviceMeasurement", resourceCulture);
            }
        }
        
        public static string M_PleaseSpecifyDeviceMeasurementExpectedValue {
            get {
                return ResourceManager.GetString("M_PleaseSpecifyDeviceMeasurementExpectedValue", resourceCulture);
            }
        }
        
        public static string M_PleaseSpecifyProperDataStoreName {
            get {
                return ResourceManager.GetString("M_PleaseSpecifyProperDataStoreName", resourceCulture);
            }
        }

        public static string M_PleaseSpecifyProperServerPath {
            get {
                return ResourceManager.GetString("M_PleaseSpecifyProperServerPath", resourceCulture);
            }
        }

        public static string M_PleaseSpecifyUserName {
            get {
                return ResourceManager.GetString("M_PleaseSpecifyUserName", resourceCulture);
            }
        }
        
        public static string M_PreparePWDocument {
            get {
                return ResourceManager.GetString("M_PreparePWDocument", resourceCulture);
            }
        }
        
        public static string M_PressOk {
            get {
                return ResourceManager.GetString("M_PressOk", resourceCulture);
            }
        }
        
        public static string M_PrinterProblem {
            get {
                return ResourceManager.GetString("M_PrinterProblem", resourceCulture);
            }
        }
        
        public static string M_Remaining {
            get {
                return ResourceManager.GetString("M_Remaining", resourceCulture);
            }
        }
        
        public static string M_RequiredOperationNumber {
            get {
                return ResourceManager.GetString("M_RequiredOperationNumber", resourceCulture);
            }
        }
        
        public static string M_RequiredOrderNumber {
            get {
                return ResourceManager.GetString("M_RequiredOrderNumber", resourceCulture);
            }
        }

        public static string M_SavingDownloadedParameters {
            get {
                return ResourceManager.GetString("M_SavingDownloadedParameters", resourceCulture);
            }
        }

        public static string M_SavingSessionInfoToCentralizedDataStore {
            get {
                return ResourceManager.GetString("M_SavingSessionInfoToCentralizedDataStore", resourceCulture);
            }
        }
        
        public static string M_SavingSessionInfoToLocalDataStore {
            get {
                return ResourceManager.GetString("M_SavingSessionInfoToLocalDataStore", resourceCulture);
            }
        }
        
        public static string M_SavingToQualityPlatform {
            get {
                return ResourceManager.GetString("M_SavingToQualityPlatform", resourceCulture);
            }
        }
        
        public static string M_SeepConnectionCheck {
            get {
                return ResourceManager.GetString("M_SeepConnectionCheck", resourceCulture);
            }
        }
        
        public static string M_SeepConnectionError {
            get {
                return ResourceManager.GetString("M_SeepConnectionError", resourceCulture);
            }
        }
        
        public static string M_SelectArchiveAccess {
            get {
                return ResourceManager.GetString("M_SelectArchiveAccess", resourceCulture);
            }
        }
        
        public static string M_SelectedDeviceIsNotFromAllowedPatternsList {
            get {
                return ResourceManager.GetString("M_SelectedDeviceIsNotFromAllowedPatternsList", resourceCulture);
            }
        }
        
        public static string M_SelectSessionInputParameters {
            get {
                return ResourceManager.GetString("M_SelectSessionInputParameters", resourceCulture);
            }
        }
        
        public static string M_SendError {
            get {
                return ResourceManager.GetString("M_SendError", resourceCulture);
            }
        }
        
        public static string M_SendingErrorReport {
            get {
                return ResourceManager.GetString("M_SendingErrorReport", resourceCulture);
            }
        }
        
        public static string M_SerialNumberCommand {
            get {
                return ResourceManager.GetString("M_SerialNumberCommand", resourceCulture);
            }
        }
        
        public static string M_SerialNumberNull {
            get {
                return ResourceManager.GetString("M_SerialNumberNull", resourceCulture);
            }
        }
        
        public static string M_SerialPrefixIncorrect {
            get {
                return ResourceManager.GetString("M_SerialPrefixIncorrect", resourceCulture);
            }
        }

        public static string M_SessionAborted {
            get {
                return ResourceManager.GetString("M_SessionAborted", resourceCulture);
            }
        }
        
        public static string M_SessionBeginning {
            get {
                return ResourceManager.GetString("M_SessionBeginning", resourceCulture);
            }
        }
        
        public static string M_SessionCanBeContinued {
            get {
                return ResourceManager.GetString("M_SessionCanBeContinued", resourceCulture);
            }
        }
        
        public static string M_SessionCannotBeContinued {
            get {
                return ResourceManager.GetString("M_SessionCannotBeContinued", resourceCulture);
            }
        }
        
        public static string M_SessionDatabaseSaveFailed {
            get {
                return ResourceManager.GetString("M_SessionDatabaseSaveFailed", resourceCulture);
            }
        }
        
        public static string M_SessionEnd {
            get {
                return ResourceManager.GetString("M_SessionEnd", resourceCulture);
            }
        }
        
        public static string M_SessionFileSaveFailed {
            get {
                return ResourceManager.GetString("M_SessionFileSaveFailed", resourceCulture);
            }
        }
        
        public static string M_SessionIsInlocalDataAccessMode {
            get {
                return ResourceManager.GetString("M_SessionIsInlocalDataAccessMode", resourceCulture);
            }
        }

        public static string M_SessionLocalSaved {
            get {
                return ResourceManager.GetString("M_SessionLocalSaved", resourceCulture);
            }
        }
        
        public static string M_SessionLocalSaveFailed {
            get {
                return ResourceManager.GetString("M_SessionLocalSaveFailed", resourceCulture);
            }
        }
        
        public static string M_SessionPaused {
            get {
                return ResourceManager.GetString("M_SessionPaused", resourceCulture);
            }
        }
        
        public static string M_SessionResult {
            get {
                return ResourceManager.GetString("M_SessionResult", resourceCulture);
            }
        }
        
        public static string M_SessionStop {
            get {
                return ResourceManager.GetString("M_SessionStop", resourceCulture);
            }
        }
        
        public static string M_SessionStopping {
            get {
                return ResourceManager.GetString("M_SessionStopping", resourceCulture);
            }
        }
        
        public static string M_SetPathAsDefault {
            get {
                return ResourceManager.GetString("M_SetPathAsDefault", resourceCulture);
            }
        }
        
        public static string M_SettingsDetectedFor {
            get {
                return ResourceManager.GetString("M_SettingsDetectedFor", resourceCulture);
            }
        }
        
        public static string M_SettingsNotDetectedFor {
            get {
                return ResourceManager.GetString("M_SettingsNotDetectedFor", resourceCulture);
            }
        }
        
        public static string M_ShouldLocalSessionLogsBeUploaded {
            get {
                return ResourceManager.GetString("M_ShouldLocalSessionLogsBeUploaded", resourceCulture);
            }
        }
        
        public static string M_ShowPattern {
            get {
                return ResourceManager.GetString("M_ShowPattern", resourceCulture);
            }
        }
        
        public static string M_StabilisationTime {
            get {
                return ResourceManager.GetString("M_StabilisationTime", resourceCulture);
            }
        }
        
        public static string M_StageBeginning {
            get {
                return ResourceManager.GetString("M_StageBeginning", resourceCulture);
            }
        }
        
        public static string M_StageCancelled {
            get {
                return ResourceManager.GetString("M_StageCancelled", resourceCulture);
            }
        }
        
        public static string M_StageEnd {
            get {
                return ResourceManager.GetString("M_StageEnd", resourceCulture);
            }
        }
        
        public static string M_StageError {
            get {
                return ResourceManager.GetString("M_StageError", resourceCulture);
            }
        }
        
        public static string M_StageFailed {
            get {
                return ResourceManager.GetString("M_StageFailed", resourceCulture);
            }
        }
        
        public static string M_StageProdureNotInitialized {
            get {
                return ResourceManager.GetString("M_StageProdureNotInitialized", resourceCulture);
            }
        }
        
        public static string M_StageResult {
            get {
                return ResourceManager.GetString("M_StageResult", resourceCulture);
            }
        }
        
        public static string M_StageRetry {
            get {
                return ResourceManager.GetString("M_StageRetry", resourceCulture);
            }
        }
        
        public static string M_StageSkipped {
            get {
                return ResourceManager.GetString("M_StageSkipped", resourceCulture);
            }
        }
        
        public static string M_StageSkippedDueToDependencies {
            get {
                return ResourceManager.GetString("M_StageSkippedDueToDependencies", resourceCulture);
            }
        }

        public static string M_SuccessfullySavedToCentralDataStore {
            get {
                return ResourceManager.GetString("M_SuccessfullySavedToCentralDataStore", resourceCulture);
            }
        }

        public static string M_SuccessfullySavedToQualityPlatform {
            get {
                return ResourceManager.GetString("M_SuccessfullySavedToQualityPlatform", resourceCulture);
            }
        }
        
        public static string M_SupplyBattery {
            get {
                return ResourceManager.GetString("M_SupplyBattery", resourceCulture);
            }
        }
        
        public static string M_SupplyLinearPower {
            get {
                return ResourceManager.GetString("M_SupplyLinearPower", resourceCulture);
            }
        }
        
        public static string M_SupplyLinearPowerAndSwitchToCalibrationMode {
            get {
                return ResourceManager.GetString("M_SupplyLinearPowerAndSwitchToCalibrationMode", resourceCulture);
            }
        }
        
        public static string M_SupplyVoltage {
            get {
                return ResourceManager.GetString("M_SupplyVoltage", resourceCulture);
            }
        }
        
        public static string M_Symbol {
            get {
                return ResourceManager.GetString("M_Symbol", resourceCulture);
            }
        }
        
        public static string M_TerminateApplication {
            get {
                return ResourceManager.GetString("M_TerminateApplication", resourceCulture);
            }
        }
        
        public static string M_TestAllDevicesSettings {
            get {
                return ResourceManager.GetString("M_TestAllDevicesSettings", resourceCulture);
            }
        }
        
        public static string M_TestFailed {
            get {
                return ResourceManager.GetString("M_TestFailed", resourceCulture);
            }
        }
        
        public static string M_TestFailedFor {
            get {
                return ResourceManager.GetString("M_TestFailedFor", resourceCulture);
            }
        }
        
        public static string M_TestingDatabaseConnection {
            get {
                return ResourceManager.GetString("M_TestingDatabaseConnection", resourceCulture);
            }
        }
        
        public static string M_TestingDevicesSettings {
            get {
                return ResourceManager.GetString("M_TestingDevicesSettings", resourceCulture);
            }
        }
        
        public static string M_TestingSettingsFor {
            get {
                return ResourceManager.GetString("M_TestingSettingsFor", resourceCulture);
            }
        }
        
        public static string M_TestSettings {
            get {
                return ResourceManager.GetString("M_TestSettings", resourceCulture);
            }
        }
        
        public static string M_TestSucceeded {
            get {
                return ResourceManager.GetString("M_TestSucceeded", resourceCulture);
            }
        }
        
        public static string M_TestSucceededFor {
            get {
                return ResourceManager.GetString("M_TestSucceededFor", resourceCulture);
            }
        }
        
        public static string M_TextValue {
            get {
                return ResourceManager.GetString("M_TextValue", resourceCulture);
            }
        }
        
        public static string M_TimeChanged {
            get {
                return ResourceManager.GetString("M_TimeChanged", resourceCulture);
            }
        }
        
        public static string M_TotalSessionManualTime {
            get {
                return ResourceManager.GetString("M_TotalSessionManualTime", resourceCulture);
            }
        }
        
        public static string M_TotalStepManualTime {
            get {
                return ResourceManager.GetString("M_TotalStepManualTime", resourceCulture);
            }
        }

        public static string M_UpdateInformation {
            get {
                return ResourceManager.GetString("M_UpdateInformation", resourceCulture);
            }
        }

        public static string M_UpdateReason {
            get {
                return ResourceManager.GetString("M_UpdateReason", resourceCulture);
            }
        }

        public static string M_UploadingLocalSessionsInfoToCentralizedDataStore {
            get {
                return ResourceManager.GetString("M_UploadingLocalSessionsInfoToCentralizedDataStore", resourceCulture);
            }
        }
        
        public static string M_UserRetryCalibrationStep {
            get {
                return ResourceManager.GetString("M_UserRetryCalibrationStep", resourceCulture);
            }
        }
        
        public static string M_UserRetryObligatoryStep {
            get {
                return ResourceManager.GetString("M_UserRetryObligatoryStep", resourceCulture);
            }
        }
        
        public static string M_UserRetryStep {
            get {
                return ResourceManager.GetString("M_UserRetryStep", resourceCulture);
            }
        }
        
        public static string M_WaitForStabilisation {
            get {
                return ResourceManager.GetString("M_WaitForStabilisation", resourceCulture);
            }
        }
    }
}
