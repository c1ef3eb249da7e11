/*
 * Base class for a session that keeps its settings as XML, builds its user interface, and asks its
 * host through events to close the session or the application. Prepare sets the start-up order.
 * LoadSettings reads SessionSettings.xml from the session's data folder and falls back to
 * SetDefault with an info message. Then CreateUserInterface, ApplySettings and
 * UpdateCultureSpecificResources run in that order. Derived sessions supply the settings object,
 * its validation, the interface and the way settings are applied, and Settings is the state that
 * loading, saving and applying share.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Globalization;
using System.Windows.Forms;
using System.IO;
using System.Xml.Serialization;
using Telbetor.UI;
using Telbetor.SF.UI.Controls;
using Telbetor.SF.UI.Forms;
using Telbetor.ComponentModel;
using Telbetor.SF.Workstation;
using System.Xml;

namespace Telbetor.SF
{
    public abstract class Session
    {
        /// <summary>
        /// CloseSession invokes this event directly, so the host must attach a handler before any
        /// close path runs.
        /// </summary>
        public event EventHandler SessionClosed;
        /// <summary>
        /// Raised by CloseApplication with the session and the message; like SessionClosed, it
        /// needs a handler attached.
        /// </summary>
        public event EventHandler<SessionSignalCloseApplicationEventArgs> SessionSignalCloseApplication;

        public bool FinalTermination { get; set; }

        #region Properties

        /// <summary>
        /// Must be non-null before LoadSettings or SaveSettings, because both use its runtime type
        /// to build the serializer. LoadSettings may replace it with the deserialized object.
        /// </summary>
        public SessionSettings Settings
        {
            get;
            set;
        }
        /// <summary>
        /// Created empty in the constructor, so callers never see it null.
        /// </summary>
        public Collection<ToolStripItem> StatusStripItems
        {
            get;
            private set;
        }
        /// <summary>
        /// Null until Prepare assigns the result of CreateUserInterface;
        /// UpdateCultureSpecificResources checks for that.
        /// </summary>
        public StepProcessSessionUserInterfaceControlPrototype UserInterface
        {
            get;
            private set;
        }
        public List<Telbetor.SF.Workstation.WorkstationPattern> WorkstationPatterns { get; set; }

        public CMCParametersSet CMCParametersSet { get; set; }

        #endregion

        protected Session()
        {
            StatusStripItems = new Collection<ToolStripItem>();
            FinalTermination = false;
        }

        #region Interfaces

        public virtual void ApplicationSettingsChangeNeeded()
        {
        }

        public virtual void ApplicationSettingsAfterChange()
        {
        }

        public virtual void SessionChanged()
        {
        }

        public virtual void ApplicationClosed()
        {
        }

        /// <summary>
        /// Closes the session whatever sessionChanged says; overrides can react more selectively.
        /// </summary>
        public virtual void ApplicationSettingsChanged(bool sessionChanged)
        {
            this.CloseSession();
        }
        public virtual void CloseApplication(string message)
        {
            this.SessionSignalCloseApplication(this, new SessionSignalCloseApplicationEventArgs(this, message));
        }

        public virtual void CloseSession()
        {
            SessionClosed(this, new EventArgs());
        }

        /// <summary>
        /// The path is built from StartupPath, the ComponentsData folder, the subdirectory named by
        /// the storage attribute on the concrete session type, and then SessionSettings.xml. The
        /// method returns true only when that file was read and a settings object remains.
        /// </summary>
        public virtual bool LoadSettings()
        {
            // Starts as Stream.Null so the finally block can close it even when no file was
            // opened.
            Stream stream = Stream.Null;
            bool result = true;
            // Uses the runtime type so that a derived settings class is deserialized with its own
            // members.
            Type settingsType = Settings.GetType();
            string directory = @"ComponentsData\" + ComponentDataStoragePlaceAttribute.GetComponentDataSubdirectoryUniqueName(GetType());
            if (directory.Length > 0)
            {
                try
                {
                    string path = Application.StartupPath + @"\" + directory + @"\" + "SessionSettings.xml";
                    // A missing file returns false and leaves the current Settings object in
                    // place.
                    if (File.Exists(path))
                    {
                        stream = new FileStream(path, FileMode.Open, FileAccess.Read);
                        var serializer = new XmlSerializer(settingsType);
                        // The as cast yields null when the result is not a SessionSettings, and
                        // the check after the try turns that into false.
                        Settings = Convert.ChangeType(serializer.Deserialize(stream), settingsType, CultureInfo.InvariantCulture) as SessionSettings;
                    }
                    else result = false;
                }
                catch (UnauthorizedAccessException)
                {
                    // Each listed exception only sets the result to false; exception types not
                    // listed propagate to the caller.
                    result = false;
                }
                catch (InvalidOperationException)
                {
                    result = false;
                }
                catch (XmlException)
                {
                    result = false;
                }
                catch (ArgumentNullException)
                {
                    result = false;
                }
                catch (ArgumentException)
                {
                    result = false;
                }
                catch (NotSupportedException)
                {
                    result = false;
                }
                catch (PathTooLongException)
                {
                    result = false;
                }
                catch (DirectoryNotFoundException)
                {
                    result = false;
                }
                catch (NoComponentDataStoragePlaceAttributeException)
                {
                    result = false;
                }
                catch (FileNotFoundException)
                {
                    result = false;
                }
                catch (FileLoadException)
                {
                    result = false;
                }
                finally
                {
                    stream.Close();
                }
            }
            // Links the settings back to this session; a null Settings makes the load count as
            // failed even when no exception occurred.
            if (Settings != null) Settings.Session = this;
            else result = false;
            return result;
        }

        /// <summary>
        /// Writes Settings to the same path LoadSettings reads, creating the folder if needed.
        /// FileMode.Create replaces any earlier file, and the listed exceptions return false
        /// instead of propagating.
        /// </summary>
        public virtual bool SaveSettings()
        {
            Stream stream = Stream.Null;
            bool result = true;
            Type settingsType = Settings.GetType();
            string directory = @"ComponentsData\" + ComponentDataStoragePlaceAttribute.GetComponentDataSubdirectoryUniqueName(GetType());
            if (directory.Length > 0)
            {
                try
                {
                    var serializer = new XmlSerializer(settingsType);
                    if (!Directory.Exists(Application.StartupPath + @"\" + directory))
                    {
                        Directory.CreateDirectory(Application.StartupPath + @"\" + directory);
                    }
                    stream = new FileStream(Application.StartupPath + @"\" + directory + @"\" + "SessionSettings.xml", FileMode.Create);
                    serializer.Serialize(stream, Settings);
                }
                catch (UnauthorizedAccessException)
                {
                    result = false;
                }
                catch (InvalidOperationException)
                {
                    result = false;
                }
                catch (XmlException)
                {
                    result = false;
                }
                catch (ArgumentNullException)
                {
                    result = false;
                }
                catch (ArgumentException)
                {
                    result = false;
                }
                catch (NotSupportedException)
                {
                    result = false;
                }
                catch (PathTooLongException)
                {
                    result = false;
                }
                catch (DirectoryNotFoundException)
                {
                    result = false;
                }
                catch (NoComponentDataStoragePlaceAttributeException)
                {
                    result = false;
                }
                catch (FileNotFoundException)
                {
                    result = false;
                }
                catch (FileLoadException)
                {
                    result = false;
                }
                finally
                {
                    stream.Close();
                }
            }
            return result;
        }
        /// <summary>
        /// By default preparation succeeds; DevicesSession overrides this to open device access.
        /// </summary>
        public virtual bool SessionPrepared()
        {
            return true;
        }
        public virtual bool SettingsCanceled()
        {
            return false;
        }
        public virtual void UpdateCultureSpecificResources()
        {
            ICultureDependent ucd = UserInterface;
            if (ucd != null) ucd.UpdateCultureSpecificResources();
        }
        public virtual bool CheckSystemDateTime()
        {
            return true;
        }
        #endregion

        public abstract StepProcessSessionUserInterfaceControlPrototype CreateUserInterface();
        public abstract string ValidateSettings();
        public abstract void CreateSettings();
        public abstract void PrepareSettingsInitializationParameters();
        /// <summary>
        /// Returns true on every path, so a failed load is signalled only by the info form and not
        /// by the result.
        /// </summary>
        public bool Prepare(Form parentForm)
        {
            if (!LoadSettings())
            {
                // SetDefault is applied to whatever Settings holds after the failed load, so that
                // object must still exist here.
                Settings.SetDefault();
                InfoForm.ShowInfo(Telbetor.SF.Properties.Resources.M_CannotLoadSessionSettingsUsingDefault, MessageBoxButtons.OK, Telbetor.Enums.SystemIconsCross.Information, parentForm);
            }
            // Created after the settings are settled and before ApplySettings, so ApplySettings
            // runs with both the settings and the interface available.
            UserInterface = CreateUserInterface();
            ApplySettings();
            // Runs last so the interface texts follow the current UI culture.
            UpdateCultureSpecificResources();
            return true;
        }
        protected abstract void ApplySettings();
    }



}
