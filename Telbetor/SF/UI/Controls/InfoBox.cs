/*
 * Shows a message with buttons and an icon in a WinForms TaskDialog, translating the program's own
 * button and icon enums on the way in and reading the clicked button's Tag on the way out through
 * WindowsFormsConverter. ShowInfo builds one page and shows it. When confirmation is on and a stop
 * choice closes the dialog, it asks a nested Yes/No question by calling itself with confirmation
 * off, and a Yes shows the same page again. Separately, two SizeChanged handlers keep the
 * designer-built message label wrapped inside its scrolling panel and switch that panel's border
 * on or off.
 */
#region using

using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Telbetor.Enums;
using Telbetor.Properties;
using Telbetor.UI;
using Enums = Telbetor.Enums;
#endregion

namespace Telbetor.SF.UI.Controls
{
    public class InfoBox : DialogBox, IInfoBox
    {
        public InfoBox()
        {
            InitializeComponent();
            // Uses the system message-box font so the text matches native message boxes.
            m_LabelMessage.Font = SystemFonts.MessageBoxFont;
        }

        /// <summary>
        /// Reads the label directly; ShowInfo never writes to it, because ShowInfo shows its text
        /// in the TaskDialog instead.
        /// </summary>
        public string GetLabelMessageText => m_LabelMessage.Text;

        public MessageBoxButtons MessageBoxButton { get; private set; }

        /// <summary>
        /// Returns null for None and for any value not listed.
        /// </summary>
        public static Icon? ConvertIcon(SystemIconsCross icon)
        {
            return icon switch
            {
                SystemIconsCross.Application => SystemIcons.Application,
                SystemIconsCross.Asterisk => SystemIcons.Asterisk,
                SystemIconsCross.Error => SystemIcons.Error,
                SystemIconsCross.Exclamation => SystemIcons.Exclamation,
                SystemIconsCross.Hand => SystemIcons.Hand,
                SystemIconsCross.Information => SystemIcons.Information,
                SystemIconsCross.Question => SystemIcons.Question,
                SystemIconsCross.Shield => SystemIcons.Shield,
                SystemIconsCross.Warning => SystemIcons.Warning,
                SystemIconsCross.WinLogo => SystemIcons.WinLogo,
                _ => null
            };
        }

        /// <summary>
        /// Only these icons have a TaskDialog counterpart. Any other icon, Question included, falls
        /// back to Information.
        /// </summary>
        private static TaskDialogIcon TaskDialogConvertIcon(SystemIconsCross icon)
        {
            return icon switch
            {
                SystemIconsCross.None => TaskDialogIcon.None,
                SystemIconsCross.Information => TaskDialogIcon.Information,
                SystemIconsCross.Warning => TaskDialogIcon.Warning,
                SystemIconsCross.Error => TaskDialogIcon.Error,
                SystemIconsCross.Shield => TaskDialogIcon.Shield,
                _ => TaskDialogIcon.Information
            };
        }

        /// <summary>
        /// Icons without a caption of their own get the Information caption.
        /// </summary>
        private static string TaskDialogCaptionFromIconName(SystemIconsCross icon)
        {
            // Question has a caption of its own but no TaskDialog icon, so a Question call shows
            // the Question caption next to the Information icon.
            return icon switch
            {
                SystemIconsCross.Information => Resources.C_DialogCaptionInformation,
                SystemIconsCross.Warning => Resources.C_DialogCaptionWarning,
                SystemIconsCross.Error => Resources.C_DialogCaptionError,
                SystemIconsCross.Question => Resources.C_DialogCaptionQuestion,
                _ => Resources.C_DialogCaptionInformation,
            };
        }

        /// <summary>
        /// Returns the converted DialogResult of the button that closed the last dialog shown.
        /// Literal backslash-n pairs in info become real line breaks, and a null info gives the
        /// page null text.
        /// </summary>
        public DialogResultCross ShowInfo(string info, MessageBoxButtonsCross buttons, SystemIconsCross iconCross, bool confirmation = true)
        {
            var controls = new TaskDialogButtonCollection();
            // Untitled placeholder, kept only when no switch case below matches.
            TaskDialogButton defaultBtn = new();

            // The same string serves as both window caption and heading.
            var captionText = TaskDialogCaptionFromIconName(iconCross);

            // Define buttons and variables according to optional parameters
            TaskDialogButton btnAbort = new(Resources.C_Abort, true, true) { Tag = DialogResult.Abort };
            // Each Tag holds the DialogResult that the return value is built from.
            TaskDialogButton btnRetry = new(Resources.C_Retry, true, true) { Tag = DialogResult.Retry };
            // Both boolean arguments are true, so each button is enabled and closes the dialog
            // when clicked, which is how ShowDialog comes to return it.
            TaskDialogButton btnIgnore = new(Resources.C_Ignore, true, true) { Tag = DialogResult.Ignore };
            TaskDialogButton btnOk = new(Resources.C_OK, true, true) { Tag = DialogResult.OK };
            TaskDialogButton btnCancel = new(Resources.C_Cancel, true, true) { Tag = DialogResult.Cancel };
            TaskDialogButton btnYes = new(Resources.C_Yes, true, true) { Tag = DialogResult.Yes };
            TaskDialogButton btnNo = new(Resources.C_No, true, true) { Tag = DialogResult.No };

            // The default button is the one that does not go ahead (Abort, Cancel or No), or OK when
            // it is the only one. If no case matches, the collection stays empty and the untitled
            // placeholder stays the default.
            switch (buttons)
            {
                // Every default chosen here except OK is one of the stop choices the confirmation
                // loop checks, so accepting the default with confirmation on leads to the nested
                // continue question.
                case MessageBoxButtonsCross.AbortRetryIgnore:
                    controls.Add(btnAbort);
                    controls.Add(btnRetry);
                    controls.Add(btnIgnore);
                    defaultBtn = btnAbort;
                    break;

                case MessageBoxButtonsCross.OK:
                    controls.Add(btnOk);
                    defaultBtn = btnOk;
                    break;

                case MessageBoxButtonsCross.OKCancel:
                    controls.Add(btnOk);
                    controls.Add(btnCancel);
                    defaultBtn = btnCancel;
                    break;

                case MessageBoxButtonsCross.RetryCancel:
                    controls.Add(btnRetry);
                    controls.Add(btnCancel);
                    defaultBtn = btnCancel;
                    break;

                case MessageBoxButtonsCross.YesNo:
                    controls.Add(btnYes);
                    controls.Add(btnNo);
                    defaultBtn = btnNo;
                    break;

                case MessageBoxButtonsCross.YesNoCancel:
                    controls.Add(btnYes);
                    controls.Add(btnNo);
                    controls.Add(btnCancel);
                    defaultBtn = btnCancel;
                    break;
            }

            // Built once, so every pass of the loop below shows identical content and the same
            // default button.
            var page = new TaskDialogPage()
            {
                Caption = captionText,
                SizeToContent = true,
                Heading = captionText,
                Text = info?.Replace("\\n", "\n"),
                Icon = TaskDialogConvertIcon(iconCross),
                Buttons = controls,
                DefaultButton = defaultBtn
            };

            // This single-show path is also the one the nested continue question takes.
            if (confirmation == false)
            {
                var closingButton = TaskDialog.ShowDialog(page);
                // Set after the dialog returns, on this path and on each loop pass.
                Finished = true;

                // A closing button without a Tag is reported as Cancel.
                return WindowsFormsConverter.Convert(closingButton.Tag == null ? DialogResult.Cancel : (DialogResult)closingButton.Tag);
            }

            // Starts true so the dialog is shown at least once, which is why result can be
            // dereferenced after the loop.
            bool showDialog = true;
            TaskDialogButton? result = null;

            while (showDialog)
            {
                // ShowDialog blocks until a button closes the dialog and returns that button.
                result = TaskDialog.ShowDialog(page);
                Finished = true;

                // A Cancel tag gives true and a Retry tag gives false; a null result or null Tag
                // also gives false, because the pattern does not match null.
                bool stopChosen = result?.Tag is DialogResult.Cancel or DialogResult.Abort or DialogResult.No;

                // Ignore always ends the loop, whatever the confirmation setting.
                if ((DialogResult?)result?.Tag == DialogResult.Ignore)
                {
                    showDialog = false; // the process/message should be stopped, cancelled
                }
                else if (stopChosen && confirmation)
                {
                    // Passing false shows the nested question once, so it never re-enters this
                    // loop.
                    showDialog = ShowInfo(Telbetor.SF.Properties.Resources.M_ContinueWork, MessageBoxButtonsCross.YesNo,
                                                 SystemIconsCross.Question, false) == DialogResultCross.Yes;
                }
                else
                {
                    // Reached for OK, Retry, Yes and any tag outside the stop set. Confirmation is
                    // always true here, since the false case returned earlier.
                    showDialog = false;
                }
            }

            // Returns the last button on the page, not the nested answer. Cancel followed by No to
            // continue returns Cancel, while Cancel, Yes, then OK returns OK.
            return WindowsFormsConverter.Convert(result!.Tag == null ? DialogResult.Cancel : (DialogResult)result.Tag);
        }

        private void InfoBox_SizeChanged(object sender, EventArgs e)
        {
            // Caps the label and inner panel at the outer panel's width minus 20 so the text wraps
            // inside it. The 30000 height leaves them free to grow downward; a 296-wide panel
            // gives 276.
            m_LabelMessage.MaximumSize = m_PanelMessageInner.MaximumSize = new System.Drawing.Size(m_PanelMessage.Width - 20, 30000);
        }

        private void PanelMessageInner_SizeChanged(object sender, EventArgs e)
        {
            // The outer panel auto-scrolls, so the border appears only when the text is taller
            // than the visible area.
            m_PanelMessage.BorderStyle = m_PanelMessageInner.Height > m_PanelMessage.Height ? BorderStyle.Fixed3D : BorderStyle.None;
        }

        /// <summary>
        /// Disposes the designer container only on explicit disposal, not from a finalizer, before
        /// the base class runs its own cleanup.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }

            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.m_PanelMessage = new System.Windows.Forms.Panel();
            this.m_PanelMessageInner = new System.Windows.Forms.Panel();
            this.m_LabelMessage = new System.Windows.Forms.Label();
            this._panelButtons = new System.Windows.Forms.Panel();
            this.m_PictureBoxIcon = new System.Windows.Forms.PictureBox();
            this.m_PanelMessage.SuspendLayout();
            this.m_PanelMessageInner.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.m_PictureBoxIcon)).BeginInit();
            this.SuspendLayout();
            // 
            // m_PanelMessage
            // 
            this.m_PanelMessage.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right));
            this.m_PanelMessage.AutoScroll = true;
            this.m_PanelMessage.Controls.Add(this.m_PanelMessageInner);
            this.m_PanelMessage.Location = new System.Drawing.Point(60, 10);
            this.m_PanelMessage.Name = "m_PanelMessage";
            this.m_PanelMessage.Size = new System.Drawing.Size(296, 66);
            this.m_PanelMessage.TabIndex = 4;
            // 
            // m_PanelMessageInner
            // 
            this.m_PanelMessageInner.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right));
            this.m_PanelMessageInner.AutoSize = true;
            this.m_PanelMessageInner.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.m_PanelMessageInner.Controls.Add(this.m_LabelMessage);
            this.m_PanelMessageInner.Location = new System.Drawing.Point(0, 0);
            this.m_PanelMessageInner.Name = "m_PanelMessageInner";
            this.m_PanelMessageInner.Size = new System.Drawing.Size(3, 13);
            this.m_PanelMessageInner.TabIndex = 1;
            this.m_PanelMessageInner.SizeChanged += new System.EventHandler(this.PanelMessageInner_SizeChanged);
            // 
            // m_LabelMessage
            // 
            this.m_LabelMessage.AutoSize = true;
            this.m_LabelMessage.Location = new System.Drawing.Point(0, 0);
            this.m_LabelMessage.Name = "m_LabelMessage";
            this.m_LabelMessage.Size = new System.Drawing.Size(0, 13);
            this.m_LabelMessage.TabIndex = 0;
            // 
            // _panelButtons
            // 
            this._panelButtons.Dock = System.Windows.Forms.DockStyle.Bottom;
            this._panelButtons.Location = new System.Drawing.Point(0, 76);
            this._panelButtons.Name = "m_PanelButtons";
            this._panelButtons.Size = new System.Drawing.Size(365, 34);
            this._panelButtons.TabIndex = 3;
            // 
            // m_PictureBoxIcon
            // 
            this.m_PictureBoxIcon.Location = new System.Drawing.Point(8, 10);
            this.m_PictureBoxIcon.Name = "m_PictureBoxIcon";
            this.m_PictureBoxIcon.Size = new System.Drawing.Size(46, 40);
            this.m_PictureBoxIcon.TabIndex = 5;
            this.m_PictureBoxIcon.TabStop = false;
            // 
            // InfoBox
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.Control;
            this.Controls.Add(this.m_PanelMessage);
            this.Controls.Add(this._panelButtons);
            this.Controls.Add(this.m_PictureBoxIcon);
            this.Name = "InfoBox";
            this.Size = new System.Drawing.Size(365, 110);
            this.SizeChanged += new System.EventHandler(this.InfoBox_SizeChanged);
            this.m_PanelMessage.ResumeLayout(false);
            this.m_PanelMessage.PerformLayout();
            this.m_PanelMessageInner.ResumeLayout(false);
            this.m_PanelMessageInner.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.m_PictureBoxIcon)).EndInit();
            this.ResumeLayout(false);
        }

        /// <summary>
        /// Designer container released in Dispose.
        /// </summary>
        private IContainer components;

        /// <summary>
        /// Anchored on all four sides, so it resizes with the control, and InfoBox_SizeChanged
        /// reads its width after each resize.
        /// </summary>
        private Panel m_PanelMessage;
        /// <summary>
        /// Auto-sizes with GrowAndShrink around the label, so its height follows the wrapped text
        /// and its SizeChanged drives the border toggle.
        /// </summary>
        private Panel m_PanelMessageInner;
        /// <summary>
        /// Auto-sized, so a width cap set in InfoBox_SizeChanged is what forces its text to wrap.
        /// </summary>
        private Label m_LabelMessage;
        /// <summary>
        /// Docked to the bottom at 34 pixels high, below the message panel, which ends at 76 within
        /// the 110-high control.
        /// </summary>
        private Panel _panelButtons;
        /// <summary>
        /// Sits left of the message panel, which starts at x 60 just past its 8 plus 46 span.
        /// </summary>
        private PictureBox m_PictureBoxIcon;

        #endregion
    }
}
