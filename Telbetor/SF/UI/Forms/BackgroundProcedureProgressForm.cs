using System.Drawing;
using System.Windows.Forms;
using Telbetor.ComponentModel;

namespace Telbetor.SF.UI.Forms
{
    /// <summary>
    /// Small window that shows a message and a progress bar while a BackgroundProcedureController
    /// runs a procedure; the procedure's result is returned and its exception rethrown.
    /// </summary>
    public class BackgroundProcedureProgressForm : Form
    {
        private ProgressBar m_ProgressBar;
        private Label m_LabelMessage;
        private Button m_ButtonCancel;
        private readonly BackgroundProcedureController m_Controller;
        private bool m_Marquee;

        private BackgroundProcedureProgressForm(bool topMost, bool cancelable)
        {
            InitializeComponent();
            TopMost = topMost;
            m_ButtonCancel.Visible = cancelable;
            m_ButtonCancel.Text = Telbetor.Properties.Resources.C_Cancel;
            m_Controller = new BackgroundProcedureController(m_ProgressBar, m_LabelMessage);
            // A text passed as the user state of a progress report replaces the message. Attached
            // before the controller's own handler, so a marquee bar is set before it would take the
            // percentage.
            m_Controller.BackgroundWorker.ProgressChanged += (sender, e) =>
            {
                if (e.UserState is string text) m_LabelMessage.Text = text;
                if (m_Marquee) m_ProgressBar.Style = ProgressBarStyle.Marquee;
            };
            m_ButtonCancel.Click += (sender, e) => m_Controller.Stop();
        }

        /// <summary>
        /// Runs a procedure that reports no progress; <paramref name="topMost"/> keeps the window
        /// above the others.
        /// </summary>
        public static object Run(BackgroundProcedure procedure, string message, Form owner, bool topMost)
        {
            using (var form = new BackgroundProcedureProgressForm(topMost, false))
            {
                form.Show(owner);
                try { form.m_Controller.Run(procedure, message); }
                finally { form.Close(); }
                return form.m_Controller.Result;
            }
        }

        /// <summary>
        /// Runs a procedure that reports progress; with <paramref name="marquee"/> the bar only
        /// moves, and <paramref name="cancelable"/> shows a Cancel button that asks the worker to
        /// stop.
        /// </summary>
        public static object RunWithProgress(BackgroundProcedureWithProgress procedure, string message, Form owner, bool marquee, bool topMost, bool cancelable)
        {
            return RunWithProgress(owner, marquee, topMost, cancelable, controller => controller.RunWithProgress(procedure, message));
        }

        public static object RunWithProgress(BackgroundProcedureWithProgress procedure, BackgroundProcedureMessenger messenger, Form owner, bool marquee, bool topMost, bool cancelable)
        {
            return RunWithProgress(owner, marquee, topMost, cancelable, controller => controller.RunWithProgress(procedure, messenger));
        }

        private static object RunWithProgress(Form owner, bool marquee, bool topMost, bool cancelable, System.Action<BackgroundProcedureController> run)
        {
            using (var form = new BackgroundProcedureProgressForm(topMost, cancelable))
            {
                form.m_Marquee = marquee;
                form.Show(owner);
                try { run(form.m_Controller); }
                finally { form.Close(); }
                return form.m_Controller.Result;
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing) m_Controller?.Dispose();
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            m_LabelMessage = new Label();
            m_ProgressBar = new ProgressBar();
            m_ButtonCancel = new Button();
            SuspendLayout();
            m_LabelMessage.AutoEllipsis = true;
            m_LabelMessage.Location = new Point(12, 9);
            m_LabelMessage.Name = "m_LabelMessage";
            m_LabelMessage.Size = new Size(360, 30);
            m_ProgressBar.Location = new Point(12, 45);
            m_ProgressBar.Name = "m_ProgressBar";
            m_ProgressBar.Size = new Size(279, 23);
            m_ButtonCancel.Location = new Point(297, 45);
            m_ButtonCancel.Name = "m_ButtonCancel";
            m_ButtonCancel.Size = new Size(75, 23);
            ClientSize = new Size(384, 80);
            ControlBox = false;
            Controls.Add(m_LabelMessage);
            Controls.Add(m_ProgressBar);
            Controls.Add(m_ButtonCancel);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            Name = "BackgroundProcedureProgressForm";
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            ResumeLayout(false);
        }
    }
}
