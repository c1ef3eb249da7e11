/*
 * Base controller for devices reached through a VISA message-based session, which is kept on the
 * communication object rather than on the controller. ApplySettings, OpenAccess and
 * InitializeVisaConnection open the session at the path stored in ControllerSettings through the
 * local VISA resource manager, and CloseAccess and CloseVisaConnection dispose it. OpenAccess also
 * stores the user interface as the background procedure controller, which the Run and
 * RunWithProgress methods forward to, so it should be called before them.
 */
using System;
using System.Globalization;

using JetBrains.Annotations;

using NationalInstruments.VisaNS;

using Telbetor.ComponentModel;
using Telbetor.Devices.Communication;
using Telbetor.Devices.Properties;
using Telbetor.Enums;

namespace Telbetor.Devices
{
    /// <summary>
    /// The new() constraints let the constructor create the communication object and let that
    /// object create its frame builder type.
    /// </summary>
    [PublicAPI]
    public abstract class VisaController<TVisaCommunication, TFrameBuilder> : ParameterizedDeviceController<VisaControllerSettings>, IBackgroundProcedureController
        where TVisaCommunication : VisaCommunicationWithFrameBuilder<TFrameBuilder>, new()
        where TFrameBuilder : DeviceCommunicationFrameBuilder, new()
    {
        #region protected section

        /// <summary>
        /// Owns the session: Visa reads and writes go through this object, so replacing it through
        /// the setter also changes which session Visa returns.
        /// </summary>
        private TVisaCommunication m_VisaCommunication;

        #endregion


        protected VisaController()
        {
            m_VisaCommunication = new TVisaCommunication();
        }

        #region public section

        public TVisaCommunication VisaCommunication
        {
            get => m_VisaCommunication;
            set => m_VisaCommunication = value;
        }

        public MessageBasedSession Visa
        {
            get => m_VisaCommunication.Visa;
            set => m_VisaCommunication.Visa = value;
        }

        /// <summary>
        /// Set by OpenAccess; while it is null, Run executes procedures inline and RunWithProgress
        /// throws.
        /// </summary>
        public IBackgroundProcedureController? BackgroundProcedureController { get; set; }

        /// <summary>
        /// Stored in ControllerSettings, so this is the same path every open method uses.
        /// </summary>
        public string VisaIdentityPath
        {
            get => ControllerSettings.VisaIdentityPath;
            set => ControllerSettings.VisaIdentityPath = value;
        }

        public override bool ApplySettings()
        {
            try
            {
                // Any failure, including a resource that is not message-based and so fails the
                // cast, returns false and leaves Visa holding its previous session.
                Visa = (MessageBasedSession)ResourceManager.GetLocalManager().Open(ControllerSettings.VisaIdentityPath);
            }
            catch (Exception)
            {
                return false;
            }

            return true;
        }

        public override bool OpenAccess(IDeviceControllerUserInterface userInterface)
        {
            UserInterface = userInterface;
            bool ret = true;
            // Assigning the user interface here needs no cast, so this property is null only when
            // userInterface is null.
            BackgroundProcedureController = userInterface;

            // Taken only for a null userInterface; the null-conditional call then shows nothing,
            // and false is returned.
            if (BackgroundProcedureController is null)
            {
                // Builds a prefix such as "[Name - Controller ]:"; without a Device the message
                // has no prefix.
                string deviceControllerMessageHeader = Device == null ? string.Empty : string.Format(CultureInfo.InvariantCulture, "[{0} - {1} ]:", Device.Name, Device.GetControllerName(GetType()));
                userInterface?.ShowInfo($"{deviceControllerMessageHeader} {Resources.M_InvalidUserInterfaceForThisTypeOfDeviceController}", MessageBoxButtonsCross.OK, SystemIconsCross.Error, true);
                return false;
            }

            if (userInterface != null)
            {
                try
                {
                    // Only the four exception types below are caught and shown; any other
                    // exception, such as a failed cast, propagates to the caller.
                    Visa = (MessageBasedSession)ResourceManager.GetLocalManager().Open(ControllerSettings.VisaIdentityPath);
                }
                catch (ArgumentException ex)
                {
                    string deviceControllerMessageHeader = Device == null ? string.Empty : string.Format(CultureInfo.InvariantCulture, "[{0} - {1} ]:", Device.Name, Device.GetControllerName(GetType()));
                    userInterface.ShowInfo($"{deviceControllerMessageHeader} {ex.Message}", MessageBoxButtonsCross.OK, SystemIconsCross.Error, true);
                    ret = false;
                }
                catch (VisaException ex)
                {
                    string deviceControllerMessageHeader = Device == null ? string.Empty : string.Format(CultureInfo.InvariantCulture, "[{0} - {1} ]:", Device.Name, Device.GetControllerName(GetType()));
                    userInterface.ShowInfo($"{deviceControllerMessageHeader} {ex.Message}", MessageBoxButtonsCross.OK, SystemIconsCross.Error, true);
                    ret = false;
                }
                catch (DllNotFoundException ex)
                {
                    string deviceControllerMessageHeader = Device == null ? string.Empty : string.Format(CultureInfo.InvariantCulture, "[{0} - {1} ]:", Device.Name, Device.GetControllerName(GetType()));
                    userInterface.ShowInfo($"{deviceControllerMessageHeader} {ex.Message}", MessageBoxButtonsCross.OK, SystemIconsCross.Error, true);
                    ret = false;
                }
                catch (EntryPointNotFoundException ex)
                {
                    string deviceControllerMessageHeader = Device == null ? string.Empty : string.Format(CultureInfo.InvariantCulture, "[{0} - {1} ]:", Device.Name, Device.GetControllerName(GetType()));
                    userInterface.ShowInfo($"{deviceControllerMessageHeader} {ex.Message}", MessageBoxButtonsCross.OK, SystemIconsCross.Error, true);
                    ret = false;
                }
            }

            // False if the open failed; UserInterface and BackgroundProcedureController stay
            // assigned either way.
            return ret;
        }

        /// <summary>
        /// userInterface is not used; a Visa that is null or fails to dispose makes this return
        /// false.
        /// </summary>
        public override bool CloseAccess(IDeviceControllerUserInterface userInterface)
        {
            try
            {
                Visa.Dispose();
            }
            catch (Exception)
            {
                return false;
            }

            return true;
        }

        public override string ValidateSettings()
        {
            // An empty string means the settings are valid.
            return ControllerSettings.VisaIdentityPath.Length == 0 ? Resources.M_NoVisaSelected : string.Empty;
        }

        /// <summary>
        /// Инициализирует соединение с устройством через VISA.
        /// </summary>
        /// <returns>
        /// True, если соединение успешно установлено; иначе false.
        /// </returns>
        public bool InitializeVisaConnection()
        {
            try
            {
                // On failure, Visa keeps whatever session it held before.
                Visa = (MessageBasedSession)ResourceManager.GetLocalManager().Open(ControllerSettings.VisaIdentityPath);
            }
            catch (Exception)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Закрывает выбранный VISA ресурс.
        /// </summary>
        public bool CloseVisaConnection()
        {
            try
            {
                Visa.Dispose();
            }
            catch (Exception)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Without a controller, the procedure runs synchronously on the calling thread and the
        /// message is dropped.
        /// </summary>
        public void Run(BackgroundProcedure backgroundProcedure, string message)
        {
            if (BackgroundProcedureController is null)
            {
                backgroundProcedure();
                return;
            }

            BackgroundProcedureController.Run(backgroundProcedure, message);
        }

        public void Run(BackgroundProcedure backgroundProcedure, BackgroundProcedureMessenger messenger)
        {
            if (BackgroundProcedureController is null)
            {
                backgroundProcedure();
                return;
            }

            BackgroundProcedureController.Run(backgroundProcedure, messenger);
        }
        
        /// <summary>
        /// Unlike Run, progress reporting needs a controller, so a null controller is an error.
        /// </summary>
        public void RunWithProgress(BackgroundProcedureWithProgress backgroundProcedure, string message)
        {
            if (BackgroundProcedureController is null)
            {
                throw new InvalidOperationException(Resources.M_NoBackgroundWorkerProvided);
            }

            BackgroundProcedureController.RunWithProgress(backgroundProcedure, message);
        }

        public void RunWithProgress(BackgroundProcedureWithProgress backgroundProcedure, BackgroundProcedureMessenger messenger)
        {
            if (BackgroundProcedureController is null)
            {
                throw new InvalidOperationException(Resources.M_NoBackgroundWorkerProvided);
            }

            BackgroundProcedureController.RunWithProgress(backgroundProcedure, messenger);
        }
       

        #endregion
    }
}
