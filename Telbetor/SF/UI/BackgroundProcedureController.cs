/*
 * Runs a delegate on a BackgroundWorker while the calling UI thread waits in a DoEvents loop, so
 * the call looks synchronous but the window keeps repainting. Each of the four run methods records
 * the procedure and resets the progress bar. It then shows a message through a label, a tool strip
 * label or a messenger, and rewires the worker's DoWork and ProgressChanged handlers for its mode.
 * Next it starts the worker and loops until the completion handler sets m_Done. Afterwards it
 * restores the bar and the controls, clears the message and rethrows any exception the worker
 * caught.
 */
using System;
using System.ComponentModel;
using System.Threading;
using System.Windows.Forms;
using System.Globalization;
using Telbetor.ComponentModel;
using System.Collections.Generic;

namespace Telbetor.SF.UI
{
    /// <summary>
    /// Runs one procedure on a BackgroundWorker while pumping the UI thread until it completes; a
    /// single instance should not start a new run while one is still in progress.
    /// </summary>
    public sealed class BackgroundProcedureController : IBackgroundProcedureController, IDisposable
    {
        private CultureInfo m_CultureInfo;
        private BackgroundWorker m_BackgroundWorker;
        /// <summary>
        /// Set by the Run overloads and called by BackgroundWorker_DoWork; RunWithProgress uses the
        /// next field instead.
        /// </summary>
        private BackgroundProcedure m_BackgroundProcedure;
        /// <summary>
        /// Receives the worker itself, so the procedure can call ReportProgress and check
        /// CancellationPending.
        /// </summary>
        private BackgroundProcedureWithProgress m_BackgroundProcedureWithProgress;
        private ProgressBar m_ProgressBar;
        private Label m_LabelMessage;
        private ToolStripLabel m_ToolStripLabelMessage;
        /// <summary>
        /// Cleared at the start of every run and set by the completion handler; it is the only exit
        /// condition of the wait loops.
        /// </summary>
        private bool m_Done;
        /// <summary>
        /// Written on the worker thread when the procedure throws, and read on the calling thread
        /// after the wait loop.
        /// </summary>
        private Exception m_Exception;
        private object m_Result;
        /// <summary>
        /// Controls disabled during a run and enabled again afterwards; the list starts empty.
        /// </summary>
        private List<Control> m_LockedControls;

        public ProgressBar ProgressBar
        {
            get { return m_ProgressBar; }
            set { m_ProgressBar = value; }
        }
        /// <summary>
        /// After a run whose procedure threw, this is null, because e.Result was never set.
        /// </summary>
        public object Result
        {
            get { return m_Result; }
        }
        /// <summary>
        /// Replacing the worker drops the RunWorkerCompleted handler attached in the constructor,
        /// so a new worker needs that handler before a run.
        /// </summary>
        public BackgroundWorker BackgroundWorker
        {
            get { return m_BackgroundWorker; }
            set { m_BackgroundWorker = value; }
        }
        public Label LabelMessage
        {
            get { return m_LabelMessage; }
            set { m_LabelMessage = value; }
        }
        public ToolStripLabel ToolStripLabelMessage
        {
            get { return m_ToolStripLabelMessage; }
            set { m_ToolStripLabelMessage = value; }
        }

        /// <summary>
        /// The progress bar must not be null, since every run method writes to it; a null label
        /// only means messages are not shown.
        /// </summary>
        public BackgroundProcedureController(ProgressBar progressBar, Label label) 
            : this()
        {
            m_ProgressBar = progressBar;
            m_LabelMessage = label;
        }
        public BackgroundProcedureController(ProgressBar progressBar, ToolStripLabel label)
            : this()
        {
            m_ProgressBar = progressBar;
            m_ToolStripLabelMessage = label;
        }
        /// <summary>
        /// Shared setup for both public constructors, which chain to it before storing their
        /// controls.
        /// </summary>
        private BackgroundProcedureController()
        {
            m_BackgroundWorker = new BackgroundWorker();
            m_LockedControls = new List<Control>();
            // Captured on the creating thread and reapplied on the worker so resources load in the
            // same UI language.
            m_CultureInfo = Thread.CurrentThread.CurrentUICulture;
            m_BackgroundWorker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(BackgroundWorker_RunWorkerCompleted);
        }

        /// <summary>
        /// Disposes only the worker; the progress bar and labels belong to the caller.
        /// </summary>
        public void Dispose()
        {
            m_BackgroundWorker.Dispose();
        }
        /// <summary>
        /// For procedures without progress. The plain label takes priority over the tool strip
        /// label when showing the message.
        /// </summary>
        public void Run(BackgroundProcedure backgroundProcedure, String message)
        {
            m_BackgroundProcedure = backgroundProcedure;
            // Marquee is used because these procedures report no percentage.
            m_ProgressBar.Value = 0;
            m_ProgressBar.Style = ProgressBarStyle.Marquee;
            m_Done = false;
            m_Exception = null;
            if (m_LabelMessage != null) m_LabelMessage.Text = message;
            else if (m_ToolStripLabelMessage != null) m_ToolStripLabelMessage.Text = message;
            LockControls();

            // Reset because a previous RunWithProgress may have enabled both; with them off, Stop
            // does nothing.
            m_BackgroundWorker.WorkerReportsProgress = false;
            m_BackgroundWorker.WorkerSupportsCancellation = false;
            // Handlers are removed before adding so reuse across Run and RunWithProgress leaves
            // exactly one DoWork handler attached.
            m_BackgroundWorker.DoWork -= new DoWorkEventHandler(BackgroundWorker_DoWorkWithProgress);
            m_BackgroundWorker.DoWork -= new DoWorkEventHandler(BackgroundWorker_DoWork);
            m_BackgroundWorker.DoWork += new DoWorkEventHandler(BackgroundWorker_DoWork);
            // Detached so that a handler left by a previous progress run cannot touch the bar.
            m_BackgroundWorker.ProgressChanged -= new ProgressChangedEventHandler(BackgroundWorker_ProgressChanged);

            m_BackgroundWorker.RunWorkerAsync();
            // Blocks the caller but keeps the message loop alive through DoEvents, so the UI
            // repaints and completion events can still be raised on this thread.
            while (!m_Done)
            {
                Application.DoEvents();
            }
            // The style goes back to Blocks at full value, so the finished bar shows as complete.
            m_ProgressBar.Style = ProgressBarStyle.Blocks;
            m_ProgressBar.Value = 100;
            UnlockControls();
            if (m_LabelMessage != null) m_LabelMessage.Text = String.Empty;
            else if (m_ToolStripLabelMessage != null) m_ToolStripLabelMessage.Text = String.Empty;
            if (m_Exception != null)
            {
                // Exceptions caught on the worker are rethrown here on the calling thread after
                // the UI has been restored.
                throw m_Exception;
            }
        }
        /// <summary>
        /// Same sequence as the other Run, but messages come from the messenger. Its MessageSet
        /// event updates the label while the procedure runs, and SetMessage with an empty string
        /// clears it at the end.
        /// </summary>
        public void Run(BackgroundProcedure backgroundProcedure, BackgroundProcedureMessenger messenger)
        {
            m_BackgroundProcedure = backgroundProcedure;
            m_ProgressBar.Value = 0;
            m_ProgressBar.Style = ProgressBarStyle.Marquee;
            m_Done = false;
            m_Exception = null;

            // Detached again after the run so the messenger holds no reference to this controller
            // afterwards.
            messenger.MessageSet += new EventHandler<MessageSetEventArgs>(Messenger_MessageSet);

            LockControls();

            m_BackgroundWorker.WorkerReportsProgress = false;
            m_BackgroundWorker.WorkerSupportsCancellation = false;
            m_BackgroundWorker.DoWork -= new DoWorkEventHandler(BackgroundWorker_DoWorkWithProgress);
            m_BackgroundWorker.DoWork -= new DoWorkEventHandler(BackgroundWorker_DoWork);
            m_BackgroundWorker.DoWork += new DoWorkEventHandler(BackgroundWorker_DoWork);
            m_BackgroundWorker.ProgressChanged -= new ProgressChangedEventHandler(BackgroundWorker_ProgressChanged);

            m_BackgroundWorker.RunWorkerAsync();
            while (!m_Done)
            {
                Application.DoEvents();
            }
            m_ProgressBar.Style = ProgressBarStyle.Blocks;
            m_ProgressBar.Value = 100;
            UnlockControls();
            // Cleared while the handler is still attached, so the label is emptied through
            // Messenger_MessageSet.
            messenger.SetMessage(string.Empty);
            messenger.MessageSet -= new EventHandler<MessageSetEventArgs>(Messenger_MessageSet);
            if (m_Exception != null)
            {
                throw m_Exception;
            }
        }
        /// <summary>
        /// The bar uses Blocks from the start so that reported values show. At the end only the
        /// value is set to 100, because the style is already Blocks.
        /// </summary>
        public void RunWithProgress(BackgroundProcedureWithProgress backgroundProcedure, String message)
        {
            m_BackgroundProcedureWithProgress = backgroundProcedure;
            m_ProgressBar.Value = 0;
            m_ProgressBar.Style = ProgressBarStyle.Blocks;
            m_Done = false;
            m_Exception = null;
            if (m_LabelMessage != null) m_LabelMessage.Text = message;
            else if (m_ToolStripLabelMessage != null) m_ToolStripLabelMessage.Text = message;
            LockControls();

            // Progress reporting and cancellation are enabled only for runs with progress, which
            // is what Stop checks.
            m_BackgroundWorker.WorkerReportsProgress = true;
            m_BackgroundWorker.WorkerSupportsCancellation = true;
            // Removing before adding keeps a single DoWorkWithProgress handler even after repeated
            // progress runs.
            m_BackgroundWorker.DoWork -= new DoWorkEventHandler(BackgroundWorker_DoWorkWithProgress);
            m_BackgroundWorker.DoWork += new DoWorkEventHandler(BackgroundWorker_DoWorkWithProgress);
            m_BackgroundWorker.DoWork -= new DoWorkEventHandler(BackgroundWorker_DoWork);
            m_BackgroundWorker.ProgressChanged -= new ProgressChangedEventHandler(BackgroundWorker_ProgressChanged);
            // The progress handler is attached only in the progress modes; the plain Run methods
            // detach it.
            m_BackgroundWorker.ProgressChanged += new ProgressChangedEventHandler(BackgroundWorker_ProgressChanged);

            m_BackgroundWorker.RunWorkerAsync();

            while (!m_Done)
            {
                Application.DoEvents();
            }
            m_ProgressBar.Value = 100;
            UnlockControls();
            if (m_LabelMessage != null) m_LabelMessage.Text = String.Empty;
            else if (m_ToolStripLabelMessage != null) m_ToolStripLabelMessage.Text = String.Empty;
            if (m_Exception != null)
            {
                throw m_Exception;
            }
        }
        /// <summary>
        /// Combines progress reporting with messenger messages; the messenger handler is attached
        /// before the run and detached after the message is cleared.
        /// </summary>
        public void RunWithProgress(BackgroundProcedureWithProgress backgroundProcedure, BackgroundProcedureMessenger messenger)
        {
            m_BackgroundProcedureWithProgress = backgroundProcedure;
            m_ProgressBar.Value = 0;
            m_ProgressBar.Style = ProgressBarStyle.Blocks;
            m_Done = false;
            m_Exception = null;

            messenger.MessageSet += new EventHandler<MessageSetEventArgs>(Messenger_MessageSet);

            LockControls();

            m_BackgroundWorker.WorkerReportsProgress = true;
            m_BackgroundWorker.WorkerSupportsCancellation = true;
            m_BackgroundWorker.DoWork -= new DoWorkEventHandler(BackgroundWorker_DoWorkWithProgress);
            m_BackgroundWorker.DoWork += new DoWorkEventHandler(BackgroundWorker_DoWorkWithProgress);
            m_BackgroundWorker.DoWork -= new DoWorkEventHandler(BackgroundWorker_DoWork);
            m_BackgroundWorker.ProgressChanged -= new ProgressChangedEventHandler(BackgroundWorker_ProgressChanged);
            m_BackgroundWorker.ProgressChanged += new ProgressChangedEventHandler(BackgroundWorker_ProgressChanged);

            m_BackgroundWorker.RunWorkerAsync();

            while (!m_Done)
            {
                Application.DoEvents();
            }
            m_ProgressBar.Value = 100;
            UnlockControls();
            messenger.SetMessage(string.Empty);
            messenger.MessageSet -= new EventHandler<MessageSetEventArgs>(Messenger_MessageSet);
            if (m_Exception != null)
            {
                throw m_Exception;
            }
        }
        /// <summary>
        /// Valid only during RunWithProgress; otherwise the worker does not accept progress
        /// reports.
        /// </summary>
        public void ReportProgress(int procentProgress)
        {
            m_BackgroundWorker.ReportProgress(procentProgress);
        }
        /// <summary>
        /// CancelAsync only requests cancellation. The procedure has to check the worker's
        /// CancellationPending to stop early, and the wait loop still ends only on completion.
        /// </summary>
        public void Stop()
        {
            if (m_BackgroundWorker.WorkerSupportsCancellation)
            {
                m_BackgroundWorker.CancelAsync();
            }
        }
        /// <summary>
        /// Label updates are applied directly. For a tool strip label raised from another thread,
        /// the update is marshalled to the strip's thread, and DoEvents there lets the new text
        /// paint.
        /// </summary>
        private void Messenger_MessageSet(object sender, MessageSetEventArgs e)
        {
            if (m_LabelMessage != null)
                m_LabelMessage.Text = e.Message;
            else if (m_ToolStripLabelMessage != null)
                if (m_ToolStripLabelMessage.GetCurrentParent().InvokeRequired) m_ToolStripLabelMessage.GetCurrentParent().Invoke(new MethodInvoker(() => { 
                    m_ToolStripLabelMessage.Text = e.Message; Application.DoEvents(); }));
                else m_ToolStripLabelMessage.Text = e.Message; 
        }
        /// <summary>
        /// Raised on the thread that started the worker, which the DoEvents loop keeps pumping so
        /// this handler can run. Reading e.Result does not throw, because DoWork catches every
        /// exception and leaves e.Error null.
        /// </summary>
        private void BackgroundWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // Ends the DoEvents loop in the running method; a cancelled run keeps the previous
            // Result.
            m_Done = true;
            if (!e.Cancelled)
            {
                m_Result = e.Result;
            }
        }
        /// <summary>
        /// For example, a procedure that reports 40 during RunWithProgress sets the bar to 40.
        /// Values must lie between the bar's Minimum and Maximum, or setting Value throws.
        /// </summary>
        private void BackgroundWorker_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            // Progress values are ignored while the bar shows a marquee.
            if (m_ProgressBar != null && m_ProgressBar.Style != ProgressBarStyle.Marquee)
            {
                m_ProgressBar.Value = e.ProgressPercentage;
            }
        }
        /// <summary>
        /// Runs on the worker thread; a caught exception is kept for the run method to rethrow, and
        /// e.Result stays null in that case.
        /// </summary>
        private void BackgroundWorker_DoWork(object sender, DoWorkEventArgs e)
        {
            Thread.CurrentThread.CurrentUICulture = m_CultureInfo;
            try
            {
                e.Result = m_BackgroundProcedure();
            }
            catch (Exception exception)
            {
                m_Exception = exception;
            }
        }
        /// <summary>
        /// Same as BackgroundWorker_DoWork, but passes the worker to the procedure so it can report
        /// progress and see cancellation requests.
        /// </summary>
        private void BackgroundWorker_DoWorkWithProgress(object sender, DoWorkEventArgs e)
        {
            Thread.CurrentThread.CurrentUICulture = m_CultureInfo;
            try
            {
                e.Result = m_BackgroundProcedureWithProgress(m_BackgroundWorker);
            }
            catch (Exception exception)
            {
                m_Exception = exception;
            }
        }
        /// <summary>
        /// Disables every control in m_LockedControls; with an empty list nothing changes.
        /// </summary>
        private void LockControls()
        {
            if (m_LockedControls.Count > 0)
            {
                foreach (Control control in m_LockedControls)
                {
                    control.Enabled = false;
                }
            }
        }
        /// <summary>
        /// Enables the same controls again, before any caught exception is rethrown.
        /// </summary>
        private void UnlockControls()
        {
            if (m_LockedControls.Count > 0)
            {
                foreach (Control control in m_LockedControls)
                {
                    control.Enabled = true;
                }
            }
        }
    }
}
