namespace Telbetor.SF.Properties {
    
    
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.VisualStudio.Editors.SettingsDesigner.SettingsSingleFileGenerator", "17.11.0.0")]
    public sealed class Settings : global::System.Configuration.ApplicationSettingsBase {
        private static Settings defaultInstance = ((Settings)(global::System.Configuration.ApplicationSettingsBase.Synchronized(new Settings())));

        public static Settings Default {
            get {
                return defaultInstance;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("172.31.1.168\\SQLSERVER")]
        public string ServerPath {
            get {
                return ((string)(this["ServerPath"]));
            }
            set {
                this["ServerPath"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("Telbetor.CM.DB_v2.0")]
        public string RemoteDataStoreName {
            get {
                return ((string)(this["RemoteDataStoreName"]));
            }
            set {
                this["RemoteDataStoreName"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("localhost\\sqlexpress")]
        public string MetrotestServerPath {
            get {
                return ((string)(this["MetrotestServerPath"]));
            }
            set {
                this["MetrotestServerPath"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string CredentialPassword {
            get {
                return ((string)(this["CredentialPassword"]));
            }
            set {
                this["CredentialPassword"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("2024-01-01")]
        public global::System.DateTime CredentialDate {
            get {
                return ((global::System.DateTime)(this["CredentialDate"]));
            }
            set {
                this["CredentialDate"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string CredentialUserName {
            get {
                return ((string)(this["CredentialUserName"]));
            }
            set {
                this["CredentialUserName"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool CredentialStaySigned {
            get {
                return ((bool)(this["CredentialStaySigned"]));
            }
            set {
                this["CredentialStaySigned"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string CredentialHash {
            get {
                return ((string)(this["CredentialHash"]));
            }
            set {
                this["CredentialHash"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("localhost\\SQLSERVER")]
        public string SolnorexServerPath {
            get {
                return ((string)(this["SolnorexServerPath"]));
            }
            set {
                this["SolnorexServerPath"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("localhost")]
        public string SmtpHost {
            get {
                return ((string)(this["SmtpHost"]));
            }
            set {
                this["SmtpHost"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("587")]
        public int SmtpPort {
            get {
                return ((int)(this["SmtpPort"]));
            }
            set {
                this["SmtpPort"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool SmtpEnableSsl {
            get {
                return ((bool)(this["SmtpEnableSsl"]));
            }
            set {
                this["SmtpEnableSsl"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("<smtp-password>")]
        public string SmtpPassword {
            get {
                return ((string)(this["SmtpPassword"]));
            }
            set {
                this["SmtpPassword"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("user id=sonelsession;password=<password>;data source=(DESCRIPTION=(ADDRESS=(PROTOCOL=tcp)(HOST=203.0.113.15)(PORT=1521))(CONNECT_DATA=(SERVICE_NAME=bpsc)))")]
        public string QualityPlatformConnectionString {
            get {
                return ((string)(this["QualityPlatformConnectionString"]));
            }
            set {
                this["QualityPlatformConnectionString"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("user id=<db-user>;password=<db-password>;data source=(DESCRIPTION=(ADDRESS=(PROTOCOL=tcp)(HOST=203.0.113.15)(PORT=1521))(CONNECT_DATA=(SERVICE_NAME=bpsc)))")]
        public string SoneliaConnectionString {
            get {
                return ((string)(this["SoneliaConnectionString"]));
            }
            set {
                this["SoneliaConnectionString"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("user id=<user>;password=<password>;data source=(DESCRIPTION=(ADDRESS=(PROTOCOL=tcp)(HOST=203.0.113.10)(PORT=1521))(CONNECT_DATA=(SERVICE_NAME=bpsc)))")]
        public string OrdersDatabaseConnectionString {
            get {
                return ((string)(this["OrdersDatabaseConnectionString"]));
            }
            set {
                this["OrdersDatabaseConnectionString"] = value;
            }
        }
    }
}
