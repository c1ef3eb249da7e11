/*
 * Holds the data types behind product sessions: a summary record with sentinel defaults, a quality
 * result, a requirement made of messages and an optional schema image, and a session step with
 * selection, timing and a procedure slot. SessionDataStoreAccessSettings picks its starting values
 * from the application's run arguments, hides its data-store properties from the property grid in
 * some run modes, and raises an internal event from three of its setters. Each event carries one
 * of the EventArgs classes declared here, filled with the value just stored. A SessionStep built
 * through its public constructors gets a placeholder procedure that throws, so a real procedure
 * must be assigned before the step runs.
 */
using Telbetor.ComponentModel;
using Telbetor.Diagnostics;
using Telbetor.Enums;
using Telbetor.IO;
using Telbetor.SF.Specialized.Enum;
using Telbetor.SF.UI;
using System;
using System.ComponentModel;
using System.Globalization;
using System.Reflection;
using System.Drawing;
using System.Windows.Forms;
using System.Collections.ObjectModel;
using Telbetor.Devices;
using System.Xml.Serialization;

namespace Telbetor.SF.Specialized
{
    /// <summary>
    /// Plain summary record; the generic parameter fixes the element type of StepsInfo, limited to
    /// SessionStepInfo or a subtype.
    /// </summary>
    public class ProductSessionsSummaryInfo<TProcessStepInfo> where TProcessStepInfo : SessionStepInfo
    {
        #region Variables

        /// <summary>
        /// Readonly and exposed only through a getter, so callers add and remove lines but can
        /// never swap the collection.
        /// </summary>
        private readonly Collection<string> m_SessionsAdditionalInformation;

        private readonly Collection<TProcessStepInfo> m_StepsInfo;

        #endregion

        public ProductSessionsSummaryInfo()
        {
            // With AfterDay at DateTime.MinValue and BeforeDay at DateTime.MaxValue, the default
            // range spans every representable date.
            AfterDay = DateTime.MinValue;
            BeforeDay = DateTime.MaxValue;
            DeviceSerialNumber = string.Empty;
            DeviceTypeName = string.Empty;
            // -1 here and in SessionsCount and StateCode marks a value that has not been filled in
            // yet, since real ids and counts are not negative.
            DeviceTypeId = -1;
            UserName = string.Empty;
            SessionsCount = -1;
            m_StepsInfo = new Collection<TProcessStepInfo>();
            StateCode = -1;
            StateDescription = string.Empty;
            SessionsSummaryTime = TimeSpan.Zero;
            m_SessionsAdditionalInformation = new Collection<string>();
        }

        #region Properties

        public DateTime AfterDay { get; set; }

        public DateTime BeforeDay { get; set; }

        public string DeviceSerialNumber { get; set; }

        public string DeviceTypeName { get; set; }

        public int DeviceTypeId { get; set; }

        public string UserName { get; set; }

        public Collection<string> SessionsAdditionalInformation
        {
            get
            {
                return m_SessionsAdditionalInformation;
            }
        }

        public int SessionsCount { get; set; }

        public TimeSpan SessionsSummaryTime { get; set; }

        public int StateCode { get; set; }

        public string StateDescription { get; set; }

        public Collection<TProcessStepInfo> StepsInfo
        {
            get
            {
                return m_StepsInfo;
            }
        }

        #endregion
    }
    /// <summary>
    /// Simple holder whose defaults are an empty comment and operation number 0.
    /// </summary>
    public class QualityInformationResult
    {
        public QualityInformationResult()
        {
            QualityComment = String.Empty;
            QualityOperationNumber = 0;
        }

        public String QualityComment { get; set; }

        public UInt32 QualityOperationNumber { get; set; }
    }
    public class Requirement
    {
        private readonly Collection<string> m_Messages;

        public Requirement()
        {
            m_Messages = new Collection<string>();
        }

        /// <summary>
        /// Each constructor taking a message starts Messages with that single line; more lines can
        /// be added later through Messages.
        /// </summary>
        public Requirement(string firstMessage, Image schema)
        {
            m_Messages = new Collection<string> { firstMessage };
            Schema = schema;
        }

        public Requirement(string firstMessage, Byte[] schema)
        {
            m_Messages = new Collection<string> { firstMessage };
            // Decodes the bytes as an image; null throws ArgumentNullException from MemoryStream
            // and unreadable data throws ArgumentException from Bitmap. The stream is not disposed
            // here, since GDI+ needs the source stream to stay open while the Bitmap is in use.
            Schema = new Bitmap(new System.IO.MemoryStream(schema));
        }

        public Requirement(string firstMessage)
        {
            m_Messages = new Collection<string> { firstMessage };
            Schema = null;
        }

        public Requirement(Image schema)
        {
            m_Messages = new Collection<string>();
            Schema = schema;
        }

        public Requirement(Byte[] schema)
        {
            m_Messages = new Collection<string>();
            Schema = new Bitmap(new System.IO.MemoryStream(schema));
        }

        #region Properties

        public Collection<string> Messages
        {
            get
            {
                return m_Messages;
            }
        }

        public Image Schema { get; set; }

        #endregion

        /// <summary>
        /// Checks only the messages, so a requirement that carries just a Schema image still counts
        /// as empty.
        /// </summary>
        public bool IsEmpty()
        {
            return m_Messages.Count == 0;
        }

        public override string ToString()
        {
            // Puts one message per line; with no messages the result is an empty string.
            return string.Join(Environment.NewLine, m_Messages);
        }
    }
    public class ServerPathTypeChangedEventArgs : EventArgs
    {
        public ServerPathTypeChangedEventArgs()
        {
            // This default is overwritten whenever the object initializer sets ServerPath, as the
            // ServerPath setter does.
            ServerPath = Properties.Settings.Default.ServerPath;
        }

        public string ServerPath { get; set; }
    }
    /// <summary>
    /// Data-store connection options edited in the settings property grid; ProductSessionSettings
    /// listens to SessionDataStoreAccessTypeChanged to enable its connection-test button.
    /// </summary>
    [TypeConverter(typeof(SessionDataStoreAccessSettingsTypeConverter))]
    public class SessionDataStoreAccessSettings : GlobalizedPropertiesContainer
    {
        [XmlIgnore]
        private SessionDataStoreAccessType m_SessionDataStoreAccessType;

        [XmlIgnore]
        private SessionExternalDataAccessType m_SessionExternalDataAccessType;

        [XmlIgnore]
        private String _ServerPath;

        [RefreshProperties(RefreshProperties.All)]
        public SessionDataStoreAccessSettings()
        {
            // The four data-store properties are hidden when the program runs with InternetAccess
            // or LinkAntenna2Access, and shown otherwise.
            var browsable = !ApplicationInstance.RunArguments.Contains(Telbetor.Enums.SessionTypesArguments.InternetAccess)
                   && !ApplicationInstance.RunArguments.Contains(Telbetor.Enums.SessionTypesArguments.LinkAntenna2Access);

            SetBrowsableAttributeValue("RemoteDataStoreName", browsable);
            SetBrowsableAttributeValue("ServerPath", browsable);
            SetBrowsableAttributeValue("SessionExternalDataAccessType", browsable);
            SetBrowsableAttributeValue("SessionDataStoreAccessType", browsable);

            // OfflineAccess is tested first, so if it appears together with LinkAntenna2Access the
            // offline values win. The setters below raise their events, but nothing can have
            // subscribed while the constructor runs, so the null checks skip them.
            if (ApplicationInstance.RunArguments.Contains(Telbetor.Enums.SessionTypesArguments.OfflineAccess))
            {
                SessionDataStoreAccessType = SessionDataStoreAccessType.Local;
                ServerPath = string.Empty;
                UserName = string.Empty;
                RemoteDataStoreName = string.Empty;
                // Offline mode has no server: storage is local, every connection string is empty
                // and external data is marked unavailable.
                SessionExternalDataAccessType = SessionExternalDataAccessType.Unavailable;
            }
            else
                if (ApplicationInstance.RunArguments.Contains(Telbetor.Enums.SessionTypesArguments.LinkAntenna2Access))
                {
                    SessionDataStoreAccessType = SessionDataStoreAccessType.Centralized;
                    // LinkAntenna2Access reads its server path from SolnorexServerPath instead of
                    // ServerPath. The remote data store name comes from the same setting as the
                    // default branch.
                    ServerPath = Telbetor.SF.Properties.Settings.Default.SolnorexServerPath;
                    UserName = string.Empty;
                    RemoteDataStoreName = Telbetor.SF.Properties.Settings.Default.RemoteDataStoreName;
                    // External data is unavailable here, as in offline mode, even though storage
                    // is centralized.
                    SessionExternalDataAccessType = SessionExternalDataAccessType.Unavailable;
                }
                else
                {
                    // Default mode: centralized storage using the configured server path and data
                    // store name, with external data available.
                    SessionDataStoreAccessType = SessionDataStoreAccessType.Centralized;
                    ServerPath = Properties.Settings.Default.ServerPath;
                    UserName = string.Empty;
                    RemoteDataStoreName = Properties.Settings.Default.RemoteDataStoreName;
                    SessionExternalDataAccessType = SessionExternalDataAccessType.Available;
                }
        }

        #region Events

        /// <summary>
        /// Internal events, so only code in this assembly can subscribe; each is raised from the
        /// setter of the matching property.
        /// </summary>
        internal event EventHandler<SessionDataStoreAccessTypeChangedEventArgs> SessionDataStoreAccessTypeChanged;

        internal event EventHandler<SessionExternalDataAccessTypeChangedEventArgs> SessionExternalDataAccessTypeChanged;

        internal event EventHandler<ServerPathTypeChangedEventArgs> ServerPathTypeChanged;

        #endregion

        #region Properties

        [GlobalizedProperty("C_RemoteDataStoreName", "C_RemoteDataStoreNameDesc", "C_CategoryData")]
        [XmlIgnore]
        [Browsable(false)]
        public string RemoteDataStoreName { get; set; }

        [GlobalizedProperty("C_ServerPath", "C_ServerPathDesc", "C_CategoryData")]
        [XmlIgnore]
        [Browsable(false)]
        public string ServerPath
        {
            get
            {
                return _ServerPath;
            }
            set
            {
                _ServerPath = value;
                // The event fires on every assignment, even when the new value equals the old one.
                var args = new ServerPathTypeChangedEventArgs { ServerPath = value };
                if (ServerPathTypeChanged != null)
                {
                    ServerPathTypeChanged(this, args);
                }
            }
        }

        [TypeConverter(typeof(SessionExternalDataAccessTypeConverter))]
        [GlobalizedProperty("C_ExternalDataAccessType", "C_ExternalDataAccessTypeDesc", "C_CategoryData")]
        [XmlIgnore]
        [Browsable(false)]
        public SessionExternalDataAccessType SessionExternalDataAccessType
        {
            get
            {
                return m_SessionExternalDataAccessType;
            }
            set
            {
                m_SessionExternalDataAccessType = value;
                var args = new SessionExternalDataAccessTypeChangedEventArgs { SessionExternalDataAccessType = value };
                if (SessionExternalDataAccessTypeChanged != null)
                {
                    SessionExternalDataAccessTypeChanged(this, args);
                }
            }
        }

        [TypeConverter(typeof(SessionDataStoreAccessTypeConverter))]
        [GlobalizedProperty("C_DataStoreAccessType", "C_DataStoreAccessTypeDesc", "C_CategoryData")]
        [XmlIgnore]
        [Browsable(false)]
        public SessionDataStoreAccessType SessionDataStoreAccessType
        {
            get
            {
                return m_SessionDataStoreAccessType;
            }
            set
            {
                // The field is stored before the event is raised, so a handler that reads the
                // property already sees the new value.
                m_SessionDataStoreAccessType = value;
                var args = new SessionDataStoreAccessTypeChangedEventArgs { SessionDataStoreAccessType = value };
                if (SessionDataStoreAccessTypeChanged != null)
                {
                    SessionDataStoreAccessTypeChanged(this, args);
                }
            }
        }

        [GlobalizedProperty("C_User", "C_UserDesc", "C_CategoryData")]
        public string UserName { get; set; }

        #endregion

        /// <summary>
        /// Flips the private "browsable" field of the BrowsableAttribute that TypeDescriptor
        /// reports for the named property. This changes what the property grid shows without
        /// redeclaring the property. If that field is not found, the null-conditional call skips
        /// the change. An unknown property name gives a null descriptor, and the next line then
        /// throws.
        /// </summary>
        private void SetBrowsableAttributeValue(string attribute, Object value)
        {
            var propertyDescriptor = TypeDescriptor.GetProperties(GetType())[attribute];
            var browsableAttribute = (BrowsableAttribute)propertyDescriptor.Attributes[typeof(BrowsableAttribute)];
            var browsableField = browsableAttribute.GetType().GetField("browsable", BindingFlags.Instance | BindingFlags.NonPublic);
            browsableField?.SetValue(browsableAttribute, value);

            var xmlIgnoreAttribute = (XmlIgnoreAttribute)propertyDescriptor.Attributes[typeof(XmlIgnoreAttribute)];
            var overrides = new XmlAttributeOverrides();
            var attributes = new XmlAttributes();

            // The cast requires value to be a boxed bool; any other type throws
            // InvalidCastException.
            attributes.XmlIgnore = (bool)value;
            overrides.Add(GetType(), attribute, attributes);
        }
    }
    public class SessionDataStoreAccessTypeChangedEventArgs : EventArgs
    {
        public SessionDataStoreAccessTypeChangedEventArgs()
        {
            // None is only the default; the setters that raise the event always overwrite it with
            // the stored value.
            SessionDataStoreAccessType = SessionDataStoreAccessType.None;
        }

        public SessionDataStoreAccessType SessionDataStoreAccessType { get; set; }
    }
    public class SessionExternalDataAccessTypeChangedEventArgs : EventArgs
    {
        public SessionExternalDataAccessTypeChangedEventArgs()
        {
            SessionExternalDataAccessType = SessionExternalDataAccessType.None;
        }

        public SessionExternalDataAccessType SessionExternalDataAccessType { get; set; }
    }
    /// <summary>
    /// One step of a session: its selection state, dependencies on other steps, result, timing and
    /// the procedure it runs.
    /// </summary>
    public class SessionStep
    {
        /// <summary>
        /// StepImpulsId stays 0 with this constructor, and its private setter means it cannot be
        /// set later from outside.
        /// </summary>
        public SessionStep(String stepTitle)
            : this()
        {
            StepTitle = stepTitle;
            // DoNothing throws when invoked, so running a step before a real procedure is assigned
            // fails with the step title in the message.
            Procedure = DoNothing;
        }

        public SessionStep(String stepTitle, UInt32 stepImpulsId)
            : this()
        {
            StepTitle = stepTitle;
            StepImpulsId = stepImpulsId;
            Procedure = DoNothing;
        }

        /// <summary>
        /// Shared setup that both public constructors run first through this().
        /// </summary>
        private SessionStep()
        {
            DependingOnSteps = new Collection<SessionStep>();
            NecessarySteps = new Collection<SessionStep>();
            StartTime = DateTime.MinValue;
            StopTime = DateTime.MinValue;
            DefaultSelected = true;
            Selected = true;
            ResultAdditionalInfo = String.Empty;
            // ManualTimes gets its first empty collection here; it has no other initializer.
            ClearTimes();
            SupplyType = SupplyTypeEnum.NotDefined;
        }

        #region Properties

        public Boolean DefaultSelected { get; set; }

        public Collection<SessionStep> DependingOnSteps { get; private set; }

        public Collection<SessionStep> NecessarySteps { get; private set; }

        public Boolean Finished { get; set; }

        public Boolean Hidden { get; set; }

        public Boolean Obligatory { get; set; }

        public virtual SessionStepProcedure Procedure { get; set; }

        public Boolean Result { get; set; }

        public String ResultAdditionalInfo { get; set; }

        public virtual Boolean Selected { get; set; }

        public DateTime StartTime { get; set; }

        public String StepTitle { get; set; }

        public UInt32 StepImpulsId { get; private set; }

        public DateTime StopTime { get; set; }

        public SupplyTypeEnum SupplyType { get; protected set; }

        public Collection<TimeContainer> ManualTimes { get; private set; }

        /// <summary>
        /// Adds up only the intervals where both StartTime and StopTime are after
        /// DateTime.MinValue, so an interval still open or never started adds nothing. Example:
        /// 10:00–10:05 plus one interval with no stop time gives 5 minutes.
        /// </summary>
        public TimeSpan GetStepManualTime
        {
            get
            {
                TimeSpan result;
                result = new TimeSpan();
                foreach (var timeContainer in ManualTimes)
                {
                    if (timeContainer.StartTime > DateTime.MinValue && timeContainer.StopTime > DateTime.MinValue)
                        result = result + (timeContainer.StopTime - timeContainer.StartTime);
                }
                return result;
            }
        }

        #endregion

        /// <summary>
        /// Swaps in a new collection rather than clearing the old one, so code still holding the
        /// previous ManualTimes reference keeps its entries.
        /// </summary>
        public void ClearTimes()
        {
            ManualTimes = new Collection<TimeContainer>();
        }

        /// <summary>
        /// Restores the run state and puts Selected back to DefaultSelected. It leaves ManualTimes,
        /// dependencies, Hidden and Obligatory as they are, so manual times need a separate
        /// ClearTimes call.
        /// </summary>
        public virtual void Reset()
        {
            Result = false;
            StartTime = DateTime.MinValue;
            StopTime = DateTime.MinValue;
            Finished = false;
            Selected = DefaultSelected;
            ResultAdditionalInfo = String.Empty;
        }

        /// <summary>
        /// Matches the SessionStepProcedure signature so it can be assigned to Procedure; the
        /// message is formatted with the invariant culture.
        /// </summary>
        protected Boolean DoNothing(SessionStep step)
        {
            throw new StepProcedureNotInitializedException(string.Format(CultureInfo.InvariantCulture, "{0} : [{1}]", Properties.Resources.M_StageProdureNotInitialized, StepTitle));
        }
    }
}
