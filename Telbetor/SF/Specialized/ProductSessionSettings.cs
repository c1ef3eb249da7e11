using System;
using System.ComponentModel;
using System.Xml.Serialization;
using Telbetor.Diagnostics;
using Telbetor.Security;
using Telbetor.SF.Properties;
using Telbetor.SF.Specialized.Enum;
using Telbetor.SF.UI.Forms;
using System.Windows.Forms;
using System.Data.SqlClient;
using Telbetor.ComponentModel;
using System.Drawing;

namespace Telbetor.SF.Specialized
{
    public class ProductSessionSettings : DevicesParameterizedSessionSettings
    {
        [XmlIgnore]
        [Browsable(false)]
        private readonly ToolStripButton m_ToolStripButtonDatabaseConnectionTest;

        [XmlIgnore]
        [Browsable(false)]
        private readonly ToolStripButton m_ToolStripButtonDatabaseDefaultSettings;

        [XmlIgnore]
        [Browsable(false)]
        public bool IsDebugBuild
        {
            get
            {
#if DEBUG
                return true;
#else
				return false;
#endif
            }
        }

        #region Variables

        private const int MaxPasswordLength = 30;

        private const int MaxUserNameLength = 30;

        private int _measumerentesInSeries;

        private bool _showUncertanityCalculation;

        [XmlIgnore]
        private SessionDataStoreAccessSettings m_SessionDataStoreAccessSettings;

        #endregion

        public ProductSessionSettings()
        {
            m_ToolStripButtonDatabaseDefaultSettings = new ToolStripButton();
            m_ToolStripButtonDatabaseConnectionTest = new ToolStripButton();

            SessionDataStoreAccessSettings = new SessionDataStoreAccessSettings();
            m_SessionDataStoreAccessSettings.SessionDataStoreAccessTypeChanged +=
                SessionDataStoreAccessSettingsSessionDataStoreAccessTypeChanged;

            m_ToolStripButtonDatabaseConnectionTest.Click += ToolStripButtonDatabaseConnectionTestClick;
            m_ToolStripButtonDatabaseDefaultSettings.Click += ToolStripButtonDatabaseDefaultSettingsClick;
            DefaultInputParametersFilePath = string.Empty;
            _measumerentesInSeries = 1;
            _showUncertanityCalculation = false;
        }

        [Browsable(false)]
        public string DefaultInputParametersFilePath { get; set; }

        [GlobalizedProperty("C_SettingsForSessionMeasumerentsInSeries", "C_SettingsForSessionMeasumerentsInSeriesDesc", "C_CategorySession")]
        public int MeasumerentsInSeries
        {
            get
            {
                return _measumerentesInSeries;
            }
            set
            {
                _measumerentesInSeries = value;
            }
        }

        [GlobalizedProperty("C_SettingsForSessionShowUncertanityCalculation", "C_SettingsForSessionShowUncertanityCalculationDesc", "C_CategorySession")]
        public bool ShowUncertanityCalculation
        {
            get
            {
                return _showUncertanityCalculation;
            }
            set
            {
                _showUncertanityCalculation = value;
            }
        }

        [GlobalizedProperty("C_SettingsForDataStoreAccess", "C_SettingsForDataStoreAccessDesc", "C_CategoryData")]
        public SessionDataStoreAccessSettings SessionDataStoreAccessSettings
        {
            get
            {
                return m_SessionDataStoreAccessSettings;
            }
            set
            {
                m_SessionDataStoreAccessSettings = value;
                m_SessionDataStoreAccessSettings.SessionDataStoreAccessTypeChanged -=
                    SessionDataStoreAccessSettingsSessionDataStoreAccessTypeChanged;
                m_SessionDataStoreAccessSettings.SessionDataStoreAccessTypeChanged +=
                    SessionDataStoreAccessSettingsSessionDataStoreAccessTypeChanged;
                m_ToolStripButtonDatabaseConnectionTest.Enabled =
                    value.SessionDataStoreAccessType == SessionDataStoreAccessType.Centralized;
            }
        }

        public override void DoSessionDependentPreviewPreparationWorks()
        {
            base.DoSessionDependentPreviewPreparationWorks();

            AdditionalToolStripItems.Add(new ToolStripSeparator());
            AdditionalToolStripItems.Add(m_ToolStripButtonDatabaseConnectionTest);
            if (!ApplicationInstance.RunArguments.Contains(Telbetor.Enums.SessionTypesArguments.InternetAccess))
                AdditionalToolStripItems.Add(m_ToolStripButtonDatabaseDefaultSettings);
        }

        public override void SetDefault()
        {
            base.SetDefault();
            DefaultInputParametersFilePath = string.Empty;
            SessionDataStoreAccessSettings = new SessionDataStoreAccessSettings();
            MeasumerentsInSeries = 1;
        }

        public override void UpdateCultureSpecificResources()
        {
            m_ToolStripButtonDatabaseConnectionTest.Text = Resources.C_DatabaseConnectionTest;
            m_ToolStripButtonDatabaseConnectionTest.Image = Resources.I_ConnectToDatabase;
            m_ToolStripButtonDatabaseConnectionTest.DisplayStyle = ToolStripItemDisplayStyle.Image;

            m_ToolStripButtonDatabaseDefaultSettings.Text = Resources.C_DatabaseDefaultSettings;
            m_ToolStripButtonDatabaseDefaultSettings.Image = Resources.I_SetInfo;
            m_ToolStripButtonDatabaseDefaultSettings.DisplayStyle = ToolStripItemDisplayStyle.Image;

            base.UpdateCultureSpecificResources();
        }

        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);

            if (disposing)
            {
                m_ToolStripButtonDatabaseConnectionTest.Dispose();
                m_ToolStripButtonDatabaseDefaultSettings.Dispose();
            }
        }

        private void SessionDataStoreAccessSettingsSessionDataStoreAccessTypeChanged(object sender,
            SessionDataStoreAccessTypeChangedEventArgs e)
        {
            m_ToolStripButtonDatabaseConnectionTest.Enabled = e.SessionDataStoreAccessType == SessionDataStoreAccessType.Centralized;
        }

        private void ToolStripButtonDatabaseDefaultSettingsClick(object sender, EventArgs e)
        {
            SessionDataStoreAccessSettings.ServerPath = Settings.Default.ServerPath;
            SessionDataStoreAccessSettings.RemoteDataStoreName = Settings.Default.RemoteDataStoreName;
        }

        private void ToolStripButtonDatabaseConnectionTestClick(object sender, EventArgs e)
        {
            var testResult = false;
            var errorMessage = string.Empty;
            const int connectionTimeoutInSeconds = 30;
            var inputResult = UserCredentialsInputForm.GetCredentialsWithoutAuthentication(
                SessionDataStoreAccessSettings.UserName,
                SettingsEditForm,
                MaxUserNameLength,
                MaxPasswordLength,
                null,
                null,
                true);

            if (inputResult.DialogResult == DialogResult.OK)
            {
                BackgroundProcedureProgressForm.Run(() =>
                {
                    var connectionStringBuilder = new SqlConnectionStringBuilder
                    {
                        DataSource = SessionDataStoreAccessSettings.ServerPath ?? string.Empty,
                        InitialCatalog = SessionDataStoreAccessSettings.RemoteDataStoreName ?? string.Empty,
                        MultipleActiveResultSets = true,
                        IntegratedSecurity = false,
                        UserID = inputResult.UserCredentials.UserName ?? string.Empty,
                        Password = inputResult.UserCredentials.DecryptPassword() ?? string.Empty,
                        ConnectTimeout = connectionTimeoutInSeconds
                    };
                    var connection = new SqlConnection(connectionStringBuilder.ConnectionString);

                    try
                    {
                        connection.Open();
                        testResult = true;
                    }
                    catch (InvalidOperationException ex)
                    {
                        errorMessage = ex.Message;
                    }
                    catch (SqlException ex)
                    {
                        errorMessage = ex.Message;
                    }
                    finally
                    {
                        if (connection.State != System.Data.ConnectionState.Closed)
                        {
                            try
                            {
                                connection.Close();
                            }
                            catch (SqlException) { }
                        }
                    }
                    return null;
                }, Resources.M_TestingDatabaseConnection, SettingsEditForm, false);
                InfoForm.ShowInfo(testResult ? Resources.M_TestSucceeded : Resources.M_TestFailed + "\n\n" + errorMessage, MessageBoxButtons.OK,
                testResult ? Enums.SystemIconsCross.Information : Enums.SystemIconsCross.Error, SettingsEditForm);
            }
        }
    }
}
