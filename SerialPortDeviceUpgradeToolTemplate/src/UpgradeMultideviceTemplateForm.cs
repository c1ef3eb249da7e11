/*
 * A generic Windows Forms window that upgrades the firmware of one device over a serial controller
 * whose types are supplied as type arguments. The constructor takes the device, images and version
 * text from an UpgradeContainer and attaches a new controller to that device. A Start click runs a
 * fixed chain: optional data-loss warning, autodetection, connection test, bootloader check,
 * version comparison, confirmation, flashing and an optional post-upgrade check. Every device step
 * goes through OrderExecutor or OrderExecutorWithoutPortSet, which wrap SafeExecutor, and long
 * steps run on the shared m_Bw controller, which drives the progress bar and status label and
 * which FormClosing cancels. The interactive prompt methods of IDeviceControllerUserInterface all
 * throw NotSupportedException.
 */
using Telbetor;
using Telbetor.ComponentModel;
using Telbetor.Data;
using Telbetor.Devices;
using Telbetor.Devices.Communication;
using Telbetor.Devices.Communication.Exceptions;
using Telbetor.Devices.Products.Communication.Eeprom.Families.PAT.PAT86.Interfaces;
using Telbetor.Enums;
using Telbetor.IO.SerialCommunication;
using Telbetor.Security;
using Telbetor.SF.UI;
using Telbetor.UI;
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using SerialPortDeviceUpgradeToolTemplate.Container;
using Point = System.Drawing.Point;
using SerialPortDeviceUpgradeToolTemplate.Properties;
using System.Threading.Tasks;
using System.Threading;

namespace SerialPortDeviceUpgradeToolTemplate
{
    public partial class UpgradeMultideviceTemplateForm<TSerialController, TSerialCommunication, TFrameBuilder> : Form, IDeviceControllerUserInterface, IOrder
        where TSerialController : SerialPortMultiDeviceController<TSerialCommunication, SerialPortDeviceControllerSettings>, IControllerTestability, IDiscoverableDeviceController, new()
        where TSerialCommunication : Telbetor.Devices.Communication.SerialPortDeviceCommunicationWithFrameBuilder<TFrameBuilder>, new()
        where TFrameBuilder : DeviceCommunicationFrameBuilder, new()
    {
        /// <summary>
        /// The same object as Device, seen through the upgrade interface; it supplies the
        /// instruction text, bootloader check, flashing call, progress value and post-upgrade
        /// timing.
        /// </summary>
        private readonly IUpdateProcessComplete m_UpdateProcess;
        /// <summary>
        /// Single background runner shared by autodetection, flashing, waiting and post-upgrade
        /// polling; FormClosing inspects and cancels its BackgroundWorker.
        /// </summary>
        private readonly BackgroundProcedureController m_Bw;
        /// <summary>
        /// Set to true in the constructor; when true, ButtonGoButton_Click refuses to flash a meter
        /// whose reported version is newer than the container's version.
        /// </summary>
        private bool m_VersionChecking;
        /// <summary>
        /// When true, Start first asks for a Yes before anything touches the device; any other
        /// answer ends the click.
        /// </summary>
        private bool m_PermanentLossOfMeasurementDataAttantion;
        private readonly UpgradeContainer m_UpgradeContainer;
        public UpgradeMultideviceTemplateForm(UpgradeContainer upgradeContainer, bool permanentLossOfMeasurementDataAttantion = false)
        {
            m_VersionChecking = true;
            InitializeComponent();

            var hardwareVersionText = string.Empty;

            m_UpgradeContainer = upgradeContainer;

            m_PermanentLossOfMeasurementDataAttantion = permanentLossOfMeasurementDataAttantion;

            // The window title comes from the container, for example name "X", version "1.2" gives
            // "X 1.2 Upgrade tool".
            Text = upgradeContainer.MeterName + " " + upgradeContainer.MeterVersion + " " + "Upgrade tool";

            m_PictureBoxTelbetorLogo.Image = Resources.LogoC9;
            m_PictureBoxMeterView.Image = upgradeContainer.MeterLogo;
            this.Icon = upgradeContainer.MeterIcon;

            // The controller is created here through the new() constraint, so each form owns its
            // own controller instance.
            SerialController = new TSerialController();

            Device = upgradeContainer.Device;
            // This cast throws InvalidCastException if the container's device does not implement
            // IUpdateProcessComplete, so such a device cannot open this form.
            m_UpdateProcess = (IUpdateProcessComplete)upgradeContainer.Device;

            // Attaching the form's controller makes the device's own calls go through the same
            // serial controller that OpenAccess and CloseAccess manage here.
            Device.Controller = SerialController;

            m_Bw = new BackgroundProcedureController(m_ProgressBar, m_ToolStripStatusLabel);
            // Needed because FormClosing calls CancelAsync on this worker, and BackgroundWorker
            // throws InvalidOperationException on CancelAsync when cancellation is not supported.
            m_Bw.BackgroundWorker.WorkerSupportsCancellation = true;
        }

        #region Properties

        /// <summary>
        /// The device under upgrade; its Controller is the form's SerialController from the
        /// constructor on.
        /// </summary>
        public ParameterizedControlledDevice<ControlledDeviceSettings> Device { get; protected set; }
               
        public TSerialController SerialController { get; private set; }

        /// <summary>
        /// Returns the form itself, typed with its full generic arguments.
        /// </summary>
        public UpgradeMultideviceTemplateForm<TSerialController, TSerialCommunication, TFrameBuilder> TemplateForm => this;

        #endregion

        /// <summary>
        /// Paired with CloseAccess; OrderExecutor calls both around each order, and
        /// TestMeterAfterUpdate calls both on every polling attempt.
        /// </summary>
        public void OpenAccess()
        {
            SerialController.InitializeSerialPort();
        }

        /// <summary>
        /// Controls in controlToOmitCollection keep their current Enabled state; every other
        /// button, check box, grid, text box and combo box on the form is switched.
        /// </summary>
        public void EnableAllComponents(bool formEnabled, Collection<Control> controlToOmitCollection)
        {
            EnableAllComponentsOnControl(this, formEnabled, controlToOmitCollection);
        }

        public void EnableAllComponents(bool formEnabled)
        {
            // An empty omit list means no input control is spared, the Close button included, so
            // the user cannot press anything while an order runs.
            EnableAllComponents(formEnabled, new Collection<Control>());
        }

        #region Implementation of IDeviceControllerUserInterface

        /// <summary>
        /// Every prompt member of this interface throws; when such a call happens inside an order
        /// given to OrderExecutor, SafeExecutor catches it and shows its message in an error box.
        /// </summary>
        public DialogResultCross ShowInfo(string info, MessageBoxButtonsCross buttons, SystemIconsCross icon, bool confirmation = true)
        {
            throw new NotSupportedException();
        }

        public InputBoxResult SelectOne(string[] values, bool showCancel, string message, int defaultSelectIndex)
        {
            throw new NotSupportedException();
        }

        public InputBoxResult GetString(ValidateString stringValidationRule, ValidateChar charValidationRule, bool showCancel, string message, string invalidDataText, int maxLength)
        {
            throw new NotSupportedException();
        }

        public InputBoxResult GetDouble(ValidateDecimal decimalValidationRule, bool showCancel, string message, string invalidDataText)
        {
            throw new NotSupportedException();
        }

        public InputBoxResult GetDouble(ValidateDecimal decimalValidationRule, bool showCancel, string message, string invalidDataText, uint leftTime)
        {
            throw new NotSupportedException();
        }

        public InputBoxResult GetDoubles(IncomparablePair<string, ValidateDecimal>[] decimalEntryParameters, bool showCancel, string message, string invalidDataText)
        {
            throw new NotSupportedException();
        }

        public InputBoxResult GetInt(ValidateInt intValidationRule, bool showCancel, string message, string invalidDataText)
        {
            throw new NotSupportedException();
        }

        public InputBoxResult GetInt(ValidateInt intValidationRule, bool showCancel, string message, string invalidDataText, uint leftTime)
        {
            throw new NotSupportedException();
        }

        UIModel<TEnumFlags> IInputBox.ReadUserInterface<TEnumFlags>((TEnumFlags, SymbolExpected, bool)[] expectedSymbols, string presetText)
        {
            throw new NotSupportedException();
        }

        public void DisplaySchema(Image image)
        {
            throw new NotSupportedException();
        }

        public void CloseAccess()
        {
            // Passes the form as the user interface argument, matching the interface the
            // controller expects.
            SerialController.CloseAccess(this);
        }

        #endregion


        /// <summary>
        /// Disables input, opens serial access and runs the order; the finally step re-enables
        /// input and closes access even when opening or the order throws. Returns SafeExecutor's
        /// result, so true means the order finished without an exception.
        /// </summary>
        public bool OrderExecutor(OrderDelegate order)
        {
            return SafeExecutor(() =>
            {
                EnableAllComponents(false);
                OpenAccess();
                order();
            }, null, () =>
            {
                EnableAllComponents(true);
                CloseAccess();
            });
        }

        /// <summary>
        /// For orders that open and close the port themselves, such as autodetection or
        /// TestMeterAfterUpdate's per-attempt access, so only the enabling and disabling of
        /// controls is wrapped.
        /// </summary>
        public bool OrderExecutorWithoutPortSet(OrderDelegate order)
        {
            return SafeExecutor(() =>
            {
                EnableAllComponents(false);
                order();
            }, null, () =>
            {
                EnableAllComponents(true);
            });
        }

        #region Implementation of IBackgroundProcedureController

        /// <summary>
        /// These four members forward unchanged to m_Bw, so procedures started through the
        /// interface share the form's progress bar, status label and cancellation.
        /// </summary>
        public void Run(BackgroundProcedure backgroundProcedure, string message)
        {
            m_Bw.Run(backgroundProcedure, message);
        }


        public void Run(BackgroundProcedure backgroundProcedure, BackgroundProcedureMessenger messenger)
        {
            m_Bw.Run(backgroundProcedure, messenger);
        }


        public void RunWithProgress(BackgroundProcedureWithProgress backgroundProcedure, string message)
        {
            m_Bw.RunWithProgress(backgroundProcedure, message);
        }


        public void RunWithProgress(BackgroundProcedureWithProgress backgroundProcedure, BackgroundProcedureMessenger messenger)
        {
            m_Bw.RunWithProgress(backgroundProcedure, messenger);
        }

        #endregion

        /// <summary>
        /// Runs mainOrder and reports success; a null mainOrder counts as success. On an exception
        /// it runs exceptionSafeOrder, shows one error box and returns false; safeFinally always
        /// runs last. Exceptions from exceptionSafeOrder and safeFinally are swallowed, so the
        /// error shown is always the one from mainOrder.
        /// </summary>
        public bool SafeExecutor(OrderDelegate mainOrder, OrderDelegate exceptionSafeOrder, OrderDelegate safeFinally)
        {
            bool safeExecutionOfOrder;
            try
            {
                if (mainOrder != null)
                {
                    mainOrder();
                }

                safeExecutionOfOrder = true;
            }
            catch (Exception e)
            {
                safeExecutionOfOrder = false;
                try
                {
                    if (exceptionSafeOrder != null)
                    {
                        exceptionSafeOrder();
                    }
                }
                catch (Exception)
                {
                    // Только пропускаем исключение, не ругаемся
                }

                string errText = e.Message + System.Environment.NewLine;

                // Device exceptions get a framed message: with a message "timeout" the box reads
                // the communication-error text, then "[timeout]", a line break and the break text;
                // any other exception shows its own message only.
                if (e is DeviceBaseException)
                {
                    errText = Resources.m_CommErr + " [" + e.Message + "] " + System.Environment.NewLine + Resources.m_Break;
                }
                MessageBox.Show(errText, Resources.m_Error, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            finally
            {
                try
                {
                    if (safeFinally != null)
                    {
                        safeFinally();
                    }
                }
                catch (Exception)
                {
                    // Только пропускаем исключение, не ругаемся
                }
            }

            return safeExecutionOfOrder;
        }

        /// <summary>
        /// Recurses into every child whatever its type, so input controls nested inside panels or
        /// group boxes are reached too; progress bars, picture boxes and status strips are never
        /// changed. The omit list is matched with Collection.Contains, so the same control instance
        /// must be passed.
        /// </summary>
        protected void EnableAllComponentsOnControl(Control control, bool formEnabled, Collection<Control> controlToOmitCollection)
        {
            foreach (Control c in control.Controls)
            {
                if (c is Button || c is CheckBox || c is DataGridView || c is TextBox || c is ComboBox)
                {
                    if (!controlToOmitCollection.Contains(c))
                    {
                        c.Enabled = formEnabled;
                    }
                }
                EnableAllComponentsOnControl(c, formEnabled, controlToOmitCollection);
            }
        }

        /// <summary>
        /// Fills the progress bar over a fixed time. For timeInSecond 10, after 5 s the bar shows
        /// 100·5/10 = 50; the loop samples every 500 ms and ends once more than 10 s have passed.
        /// </summary>
        private void WaitAfterUpdate(int timeInSecond)
        {
            m_Bw.RunWithProgress(e =>
            {
                DateTime dateTimeBeginWait = DateTime.Now;
                while (DateTime.Now - dateTimeBeginWait <= new TimeSpan(0, 0, timeInSecond))
                {
                    m_Bw.ReportProgress((int)(100 * (DateTime.Now - dateTimeBeginWait).TotalSeconds / timeInSecond));
                    System.Threading.Thread.Sleep(500);
                }
                return null;
            }, Resources.m_WaitingForResetDevice);

        }

        /// <summary>
        /// Polls the device until it answers after a restart or the time runs out. Each attempt
        /// opens access, runs TestConnection and closes access even if the test throws; any
        /// exception from an attempt is ignored, so a device still rebooting is simply tried again.
        /// </summary>
        protected DeviceDiscoveryResult TestMeterAfterUpdate(int waitingTimeInSeconds)
        {
            DeviceDiscoveryResult deviceDiscoveryResult = new DeviceDiscoveryResult();
            m_Bw.RunWithProgress(e =>
            {
                DateTime dateTimeBeginWait = DateTime.Now;

                while (!deviceDiscoveryResult.OperationResult)
                {
                    // Progress is elapsed time over the limit: with a 30 s limit, after 15 s this
                    // reports 100·15/30 = 50.
                    m_Bw.ReportProgress((int)(100 * (DateTime.Now - dateTimeBeginWait).TotalSeconds / waitingTimeInSeconds));
                    try
                    {
                        OpenAccess();
                        try
                        {
                            deviceDiscoveryResult = TestConnection();
                        }
                        finally
                        {
                            CloseAccess();
                        }
                    }
                    catch
                    {

                    }
                    // The timeout is checked only after a failed attempt, so a device that answers
                    // on the last attempt still counts as found.
                    if (DateTime.Now - dateTimeBeginWait > new TimeSpan(0, 0, waitingTimeInSeconds))
                    {
                        throw new TimeoutException(string.Format(Resources.m_DeviceNotStartAfterUpdate, waitingTimeInSeconds, m_UpgradeContainer.MeterVersion));
                    }
                }

                return null;
            }, Resources.m_WaitingForDevice);
            // Returns whatever the loop last stored, once RunWithProgress has returned.
            return deviceDiscoveryResult;
        }

        /// <summary>
        /// Asks for discovery parameters only when the controller's open-port test passes;
        /// otherwise returns a freshly constructed result without querying the device. Callers must
        /// have opened access first.
        /// </summary>
        protected DeviceDiscoveryResult TestConnection()
        {
            if (!SerialController.TestOpenedController().TestResult)
            {
                return new DeviceDiscoveryResult();
            }

            return SerialController.ObtainDeviceDiscoveryParameters();
        }

        protected void UpgradeTemplateForm_Load(object sender, EventArgs e)
        {
            //Это обновление для работы в линуксе, так как StaupForm там не работает.
            using (StartupForm startupForm = new StartupForm(this.m_UpgradeContainer.MeterName, m_UpgradeContainer.MeterIcon))                                             
            {
                // Only an OK from the startup dialog keeps the main window; any other result
                // closes it.
                if (startupForm.ShowDialog() == DialogResult.OK)
                {
                    // A zero-size, top-most borderless form whose white background is made
                    // transparent; it serves as the owner of the instruction box below so the box
                    // appears centered and above other windows without a visible extra window.
                    using (Form fromStartingPage = new Form() { Icon = this.m_UpgradeContainer.MeterIcon, TopMost = true, FormBorderStyle = FormBorderStyle.None, Size = new Size(0,0)})
                    {
                        fromStartingPage.BackColor = System.Drawing.Color.White;
                        fromStartingPage.TransparencyKey = System.Drawing.Color.White;
                        fromStartingPage.StartPosition = FormStartPosition.CenterScreen;
                        startupForm.Close();
                        fromStartingPage.Show();
                        // Cancelling the upgrade instructions closes the main window before the
                        // button captions are set.
                        if (MessageBox.Show(fromStartingPage, m_UpdateProcess.GetUpgradeInstruction(), Resources.m_Warning, MessageBoxButtons.OKCancel, MessageBoxIcon.Information) == DialogResult.Cancel)
                        {
                            Close();
                            return;
                        }
                        fromStartingPage.Close();
                        // Button captions come from resources only after the instructions are
                        // accepted; until then they keep the designer's Start and Close.
                        m_ButtonGoButton.Text = Resources.b_Start;
                        m_ButtonExitButton.Text = Resources.b_Exit;
                        this.Refresh();
                    }
                }
                else
                {
                    startupForm.Owner = this;//Это обновление для работы в линуксе, так как форма периодически закрывается, когда не владелец.
                    this.Close();
                }
            }
        }

        protected void UpgradeTemplateForm_KeyDown(object sender, KeyEventArgs e)
        {

        }

        /// <summary>
        /// Runs the controller's settings autodetection on m_Bw and returns whether it succeeded.
        /// If the device's controller does not implement ISettingsAutodetection, nothing is
        /// searched and the result stays false.
        /// </summary>
        protected bool AutoDetectMeter()
        {
            var result = false;

            string detectedMessages = string.Empty;
            string notDetectedMessages = string.Empty;
            var controller = Device.Controller as ISettingsAutodetection;

            m_Bw.RunWithProgress(e =>
            {
                if (controller != null)
                {
                    ControlledDeviceSettings dev = Device.DeviceSettings;
                    // The BackgroundWorker is passed so the autodetection can report progress or
                    // observe cancellation through the same worker.
                    if (controller.AutoDetectSettings(m_Bw.BackgroundWorker))
                    {
                        detectedMessages = dev.Device.GetControllerName(dev.Device.Controller.GetType());
                        result = true;
                    }
                    else
                    {
                        notDetectedMessages = dev.Device.GetControllerName(dev.Device.Controller.GetType());
                        result = false;
                    }
                }
                return null;
            }, Resources.m_Searching);
            return result;
        }

        /// <summary>
        /// The whole upgrade sequence; every early return leaves the device as the last completed
        /// step left it. Each OrderExecutor call opens and closes the port on its own, so the
        /// connection test, bootloader check and flashing each use a separate session.
        /// </summary>
        protected void ButtonGoButton_Click(object sender, EventArgs e)
        {
            bool result = false;


            m_ToolStripStatusLabelDetectedMeter.Text = string.Empty;
            var fileVersion = m_UpgradeContainer.MeterVersion;

            string attantionstr = Resources.m_Attention + System.Environment.NewLine + System.Environment.NewLine + string.Format(Resources.m_PermanentLossOfMeasurementData, fileVersion) + System.Environment.NewLine + System.Environment.NewLine + Resources.m_SureContinue;
            if (m_PermanentLossOfMeasurementDataAttantion)
            {
                if (MessageBox.Show(attantionstr, Resources.m_Attention, MessageBoxButtons.YesNo, MessageBoxIcon.Warning) != DialogResult.Yes)
                {
                    return;
                }
            }

            // A false here means autodetection threw and SafeExecutor has already shown the error;
            // a normal run that found nothing is handled by the next check.
            if (!OrderExecutorWithoutPortSet(() => result = AutoDetectMeter()))
            {
                return;
            }

            if (result == false)
            {
                m_ToolStripStatusLabelDetectedMeter.Text = Resources.m_NotFound;
                MessageBox.Show(Resources.m_NoResponse, Resources.m_Error, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }

            DeviceDiscoveryResult testResult = new DeviceDiscoveryResult();
            if (!OrderExecutor(() =>
            {
                testResult = TestConnection();
            }))
            {
                return;
            }

            bool meterIsInBootloaderMode = false;
            if (!OrderExecutor(() =>
            {
                // Bootloader mode changes the rest of the sequence: the serial number is hidden in
                // the status label and both the version check and the confirmation prompt are
                // skipped.
                meterIsInBootloaderMode = m_UpdateProcess.CheckBootloaderMode();
            }))
            {
                return;
            }

            // Filled in before the OperationResult check, and overwritten with the not-found text
            // if that check fails.
            m_ToolStripStatusLabelDetectedMeter.Text = (meterIsInBootloaderMode ? "Bootloader " : string.Empty) + testResult.DeviceName + " " + (meterIsInBootloaderMode ? string.Empty : testResult.SerialNumber) + " " + (testResult.SoftwareVersion);

            if (testResult.OperationResult == false)
            {
                m_ToolStripStatusLabelDetectedMeter.Text = Resources.m_NotFound;
                MessageBox.Show(Resources.m_NoResponse, Resources.m_Error, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }

            // Only a strictly newer meter stops the upgrade: meter 2.1 against file 2.0 compares
            // as 1 and shows the info box, while 2.0 against 2.0 compares as 0 and continues.
            if (m_VersionChecking && !meterIsInBootloaderMode)
            {
                var meterVersion = new Version(testResult.SoftwareVersion);
                var firmwareVersion = new Version(fileVersion);
                if (meterVersion.CompareTo(firmwareVersion) > 0)
                {
                    MessageBox.Show(Resources.m_Old, Resources.m_Info, MessageBoxButtons.OK, MessageBoxIcon.Information);
                    return;
                }
            }

            if (!meterIsInBootloaderMode)
            {
                // The same invisible owner form trick as in the Load handler, used here to keep
                // the confirmation box on top and centered.
                using (Form formForDialog = new Form() { Icon = this.m_UpgradeContainer.MeterIcon, TopMost = true, FormBorderStyle = FormBorderStyle.None, Size = new Size(0,0)})
                {
                    formForDialog.BackColor = System.Drawing.Color.White;
                    formForDialog.TransparencyKey = System.Drawing.Color.White;
                    formForDialog.StartPosition = FormStartPosition.CenterScreen;
                    string askText = string.Format(Resources.m_Sure, testResult.DeviceName + " " + testResult.SerialNumber, testResult.SoftwareVersion, m_UpgradeContainer.MeterVersion);

                    if (MessageBox.Show(formForDialog, askText, Resources.m_Warning, MessageBoxButtons.YesNo, MessageBoxIcon.Information) == DialogResult.No)
                    {
                        return;
                    }
                }
            }

            // Flashing runs with the port opened by OrderExecutor, and input controls stay
            // disabled until it returns.
            if (!OrderExecutor(UpgradeFinalFirmware))
            {
                return;
            }

            // Devices that support it are polled until they answer; others either get a timed wait
            // or, when their start time is zero, go straight to the success box.
            if (m_UpdateProcess.CheckCommunicationAfterUpgrade())
            {
                m_ToolStripStatusLabelDetectedMeter.Text = string.Empty;
                // Wrapped without opening the port because TestMeterAfterUpdate opens and closes
                // access on each attempt itself.
                if (!OrderExecutorWithoutPortSet(() =>
                {
                    testResult = TestMeterAfterUpdate(m_UpdateProcess.GetTimeToStartAfterUpdate());
                }))
                {
                    return;
                }
                // A failed or timed-out poll ends the click without a success box; a timeout shows
                // up as SafeExecutor's error box when it reaches SafeExecutor.
                if (testResult.OperationResult == false)
                {
                    return;
                }
                m_ToolStripStatusLabelDetectedMeter.Text = testResult.DeviceName + " " + testResult.SerialNumber + " " + (testResult.SoftwareVersion);
                m_ToolStripStatusLabel.Text = Resources.m_Success;
            }
            else
            {
                if (m_UpdateProcess.GetTimeToStartAfterUpdate() > 0)
                {
                    if (!OrderExecutor(() =>
                    {
                        WaitAfterUpdate(m_UpdateProcess.GetTimeToStartAfterUpdate());
                    }))
                    {
                        return;
                    }

                    m_ToolStripStatusLabel.Text = Resources.m_Success;
                    m_ToolStripStatusLabelDetectedMeter.Text = string.Empty;
                }
            }

            // Shown on every path that reaches here, including when the device needs no wait after
            // the upgrade.
            MessageBox.Show(Resources.m_Success, Resources.m_Info, MessageBoxButtons.OK, MessageBoxIcon.Information);            
        }

        public void ButtonExitButton_Click(object sender, EventArgs e)
        {
            Close();
        }

        public void ButtonCipher_Click(object sender, EventArgs e)
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// Only user-initiated closes are checked, and only while m_Bw is busy; other closes pass
        /// straight through.
        /// </summary>
        protected void UpgradeTemplateForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (e.CloseReason == CloseReason.UserClosing)
            {
                if (m_Bw.BackgroundWorker.IsBusy)
                {
                    if (System.Windows.Forms.MessageBox.Show(this, Resources.m_DoYouWantCloseApp, Resources.m_Question, System.Windows.Forms.MessageBoxButtons.OKCancel, System.Windows.Forms.MessageBoxIcon.Question) == System.Windows.Forms.DialogResult.Cancel)
                    {
                        e.Cancel = true;
                    }
                    else
                    {
                        // Cancel stays true while waiting so the form is not torn down mid-run,
                        // and disabling the form blocks further input; DoEvents keeps the message
                        // loop running so the worker can finish and report back, after which the
                        // close is allowed.
                        Enabled = false;
                        e.Cancel = true;
                        m_Bw.BackgroundWorker.CancelAsync();
                        while (m_Bw.BackgroundWorker.IsBusy)
                        {
                            Application.DoEvents();
                        }
                        e.Cancel = false;
                    }
                }
            }
        }

        public void UpgradeFinalFirmware()
        {
            UpdateProcess();            
        }

        /// <summary>
        /// Flashes the firmware from the Firmware folder next to the executable while a separate
        /// task mirrors the device's progress into the progress bar.
        /// </summary>
        private void UpdateProcess()
        {
            CancellationTokenSource cts = new CancellationTokenSource();

            try
            {
                // Every 200 ms the poller reads UpdateProgress, truncates it to int and sets the
                // bar through Invoke, because the control may only be touched on the UI thread;
                // the disposal and handle checks skip the update once the form is closing.
                _ = Task.Run(async () =>
                {
                    int progress = 0;

                    while (!cts.Token.IsCancellationRequested)
                    {
                        await Task.Delay(200);

                        progress = (int)m_UpdateProcess.UpdateProgress;

                        Invoke(new Action(() =>
                        {
                            if (this != null && !this.IsDisposed && this.IsHandleCreated && !m_ProgressBar.IsDisposed)
                            {
                                m_ProgressBar.Value = progress;
                            }
                        }));
                    }
                }, cts.Token);

                var firmwareDir = Path.Combine(Application.StartupPath, "Firmware");

                m_Bw.RunWithProgress(e =>
                {
                    // The poller runs until this call returns and the token is cancelled, so
                    // progress is mirrored for the whole flash.
                    m_UpdateProcess.UpdateProcess(firmwareDir);
                    cts.Cancel();
                    return null;
                }, Resources.m_Flashing);
            }
            finally
            {
                // Disposed when this method leaves, whether flashing succeeded or threw.
                cts?.Dispose();
            }
          
        }
    }
}
