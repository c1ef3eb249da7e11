/*
 * Builds a modal message window from a caption, text, icon and a MessageBoxButtons set, turning
 * each set into localized buttons in a fixed order. Each button carries its DialogResult, so
 * clicking it closes the dialog with that result; a Cancel, No or Abort button also answers the
 * Escape key. The static ShowInfo creates the form, shows it modally with or without an owner, and
 * disposes it once it closes.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Telbetor.Enums;
using Telbetor.SF.UI.Controls;

namespace Telbetor.SF.UI.Forms
{
    /// <summary>
    /// Modal message window with an icon and the buttons of a MessageBoxButtons set; the default
    /// button is the first one.
    /// </summary>
    public class InfoForm : Form
    {
        private PictureBox m_PictureBoxIcon;
        private Label m_LabelMessage;
        private FlowLayoutPanel m_PanelButtons;

        public InfoForm(string info, string caption, MessageBoxButtons buttons, SystemIconsCross icon)
        {
            InitializeComponent();
            Text = caption;
            m_LabelMessage.Text = info;
            // ConvertIcon may give null, in which case no picture is shown.
            m_PictureBoxIcon.Image = InfoBox.ConvertIcon(icon)?.ToBitmap();
            foreach (var button in GetButtons(buttons))
            {
                var control = new Button { Text = button.Item1, DialogResult = button.Item2, AutoSize = true };
                m_PanelButtons.Controls.Add(control);
                // The panel flows right to left, so this first, default button appears at the
                // right edge.
                if (AcceptButton == null) AcceptButton = control;
                // When several buttons qualify the last one wins: for YesNoCancel, No and then
                // Cancel are set, so Escape gives Cancel.
                if (button.Item2 == DialogResult.Cancel || button.Item2 == DialogResult.No || button.Item2 == DialogResult.Abort) CancelButton = control;
            }
        }

        public static DialogResult ShowInfo(string info, MessageBoxButtons buttons, SystemIconsCross icon, IWin32Window owner)
        {
            // The caption is the application's product name.
            return ShowInfo(info, Application.ProductName, buttons, icon, owner);
        }

        public static DialogResult ShowInfo(string info, string caption, MessageBoxButtons buttons, SystemIconsCross icon, IWin32Window owner)
        {
            using (var form = new InfoForm(info, caption, buttons, icon))
            {
                // The result is the DialogResult of the button pressed; the using block disposes
                // the form after the dialog closes.
                return owner == null ? form.ShowDialog() : form.ShowDialog(owner);
            }
        }

        private static Tuple<string, DialogResult>[] GetButtons(MessageBoxButtons buttons)
        {
            var ok = Tuple.Create(Telbetor.Properties.Resources.C_OK, DialogResult.OK);
            var cancel = Tuple.Create(Telbetor.Properties.Resources.C_Cancel, DialogResult.Cancel);
            var yes = Tuple.Create(Telbetor.Properties.Resources.C_Yes, DialogResult.Yes);
            var no = Tuple.Create(Telbetor.Properties.Resources.C_No, DialogResult.No);
            var retry = Tuple.Create(Telbetor.Properties.Resources.C_Retry, DialogResult.Retry);
            switch (buttons)
            {
                case MessageBoxButtons.OKCancel: return new[] { ok, cancel };
                case MessageBoxButtons.AbortRetryIgnore: return new[] { Tuple.Create(Telbetor.Properties.Resources.C_Abort, DialogResult.Abort), retry, Tuple.Create(Telbetor.Properties.Resources.C_Ignore, DialogResult.Ignore) };
                case MessageBoxButtons.YesNoCancel: return new[] { yes, no, cancel };
                case MessageBoxButtons.YesNo: return new[] { yes, no };
                case MessageBoxButtons.RetryCancel: return new[] { retry, cancel };
                // Any other value, OK included, gives a single OK button.
                default: return new[] { ok };
            }
        }

        private void InitializeComponent()
        {
            m_PictureBoxIcon = new PictureBox();
            m_LabelMessage = new Label();
            m_PanelButtons = new FlowLayoutPanel();
            SuspendLayout();
            m_PictureBoxIcon.Location = new Point(12, 12);
            m_PictureBoxIcon.Name = "m_PictureBoxIcon";
            m_PictureBoxIcon.Size = new Size(32, 32);
            m_PictureBoxIcon.SizeMode = PictureBoxSizeMode.CenterImage;
            m_LabelMessage.AutoSize = true;
            m_LabelMessage.Location = new Point(56, 12);
            m_LabelMessage.MaximumSize = new Size(400, 0);
            m_LabelMessage.Name = "m_LabelMessage";
            m_PanelButtons.AutoSize = true;
            m_PanelButtons.Dock = DockStyle.Bottom;
            m_PanelButtons.FlowDirection = FlowDirection.RightToLeft;
            m_PanelButtons.Name = "m_PanelButtons";
            m_PanelButtons.Padding = new Padding(6);
            AutoSize = true;
            AutoSizeMode = AutoSizeMode.GrowAndShrink;
            ClientSize = new Size(300, 100);
            Controls.Add(m_LabelMessage);
            Controls.Add(m_PictureBoxIcon);
            Controls.Add(m_PanelButtons);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "InfoForm";
            Padding = new Padding(0, 0, 12, 12);
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
