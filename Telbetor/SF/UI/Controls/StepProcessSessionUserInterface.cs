/*
 * Hosts the session view as a control and hands most calls to three embedded helpers: input
 * prompts go to the InputBox, message boxes to the InfoBox, and background procedures to a
 * controller built over the bottom progress bar and message label. Log appends coloured text to a
 * read-only rich text box and re-enters itself on the UI thread when called from another thread.
 * Schema pictures and the checking-variant list are set directly on their controls. The controller
 * is given controls created by InitializeComponent, so InitializeComponent must run first in the
 * constructor.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Telbetor.ComponentModel;
using Telbetor.Data;
using Telbetor.Enums;
using Telbetor.Security;
using Telbetor.SF.Specialized;
using Telbetor.UI;

namespace Telbetor.SF.UI.Controls
{
    /// <summary>
    /// The standard step-process session view: session log, schema picture, checking variants and
    /// a progress line; dialogs run in the embedded input and info boxes.
    /// </summary>
    public class StepProcessSessionUserInterface : StepProcessSessionUserInterfaceControlPrototype
    {
        private RichTextBox m_RichTextBoxLog;
        private PictureBox m_PictureBoxSchema;
        private ComboBox m_ComboBoxVariants;
        private Label m_LabelVariants;
        private ProgressBar m_ProgressBar;
        private Label m_LabelMessage;
        private InputBox m_InputBox;
        private InfoBox m_InfoBox;
        /// <summary>
        /// Built over the bottom progress bar and message label; every Run and RunWithProgress
        /// overload goes through it, and Dispose releases it.
        /// </summary>
        private readonly BackgroundProcedureController m_BackgroundProcedureController;

        public StepProcessSessionUserInterface()
        {
            InitializeComponent();
            // Needs m_ProgressBar and m_LabelMessage, which exist only after InitializeComponent
            // has run.
            m_BackgroundProcedureController = new BackgroundProcedureController(m_ProgressBar, m_LabelMessage);
            UpdateCultureSpecificResources();
        }

        public override InfoBox InfoBox => m_InfoBox;

        public override InputBox InputBox => m_InputBox;

        public override void DisplaySchema(Image image)
        {
            m_PictureBoxSchema.Image = image;
        }

        public override InputBoxResult GetDouble(ValidateDecimal decimalValidationRule, bool showCancel, string message, string invalidDataText)
            => m_InputBox.GetDouble(decimalValidationRule, showCancel, message, invalidDataText);

        public override InputBoxResult GetDouble(ValidateDecimal decimalValidationRule, bool showCancel, string message, string invalidDataText, uint leftTime)
            => m_InputBox.GetDouble(decimalValidationRule, showCancel, message, invalidDataText, leftTime);

        /// <summary>
        /// The InputBox overload takes the default values as its last argument, so the arguments
        /// are reordered here.
        /// </summary>
        public override InputBoxResult GetDoubles(IncomparablePair<string, ValidateDecimal>[] decimalEntryParameters, double[] defaultValues, bool showCancel, string message, string invalidDataText)
            => m_InputBox.GetDoubles(decimalEntryParameters, showCancel, message, invalidDataText, defaultValues);

        public override InputBoxResult GetDoubles(IncomparablePair<string, ValidateDecimal>[] decimalEntryParameters, bool showCancel, string message, string invalidDataText)
            => m_InputBox.GetDoubles(decimalEntryParameters, showCancel, message, invalidDataText);

        public override InputBoxResult GetInt(ValidateInt intValidationRule, bool showCancel, string message, string invalidDataText)
            => m_InputBox.GetInt(intValidationRule, showCancel, message, invalidDataText);

        public override InputBoxResult GetInt(ValidateInt intValidationRule, bool showCancel, string message, string invalidDataText, uint leftTime)
            => m_InputBox.GetInt(intValidationRule, showCancel, message, invalidDataText, leftTime);

        public override InputBoxResult GetString(ValidateString stringValidationRule, ValidateChar charValidationRule, bool showCancel, string message, string invalidDataText, int maxLength)
            => m_InputBox.GetString(stringValidationRule, charValidationRule, showCancel, message, invalidDataText, maxLength);

        public override InputBoxResult SelectOne(string[] values, bool showCancel, string message, int defaultSelectIndex)
            => m_InputBox.SelectOne(values, showCancel, message, defaultSelectIndex);

        public override UIModel<TEnumFlags> ReadUserInterface<TEnumFlags>((TEnumFlags, SymbolExpected, bool)[] expectedSymbols, string presetText)
            => m_InputBox.ReadUserInterface(expectedSymbols, presetText);

        public override DialogResultCross ShowInfo(string info, MessageBoxButtonsCross buttons, SystemIconsCross icon, bool confirmation = true)
            => m_InfoBox.ShowInfo(info, buttons, icon, confirmation);

        public override void Run(BackgroundProcedure backgroundProcedure, string message)
            => m_BackgroundProcedureController.Run(backgroundProcedure, message);

        public override void Run(BackgroundProcedure backgroundProcedure, BackgroundProcedureMessenger messenger)
            => m_BackgroundProcedureController.Run(backgroundProcedure, messenger);

        public override void RunWithProgress(BackgroundProcedureWithProgress backgroundProcedure, string message)
            => m_BackgroundProcedureController.RunWithProgress(backgroundProcedure, message);

        public override void RunWithProgress(BackgroundProcedureWithProgress backgroundProcedure, BackgroundProcedureMessenger messenger)
            => m_BackgroundProcedureController.RunWithProgress(backgroundProcedure, messenger);

        /// <summary>
        /// Shows the schema and asks to confirm the messages; an empty requirement is confirmed
        /// at once unless forced.
        /// </summary>
        public override DialogResultCross ShowRequirement(Requirement requirement, bool force)
        {
            // The schema is shown even when no dialog follows, so the picture changes for empty or
            // unforced requirements too.
            if (requirement?.Schema != null) DisplaySchema(requirement.Schema);
            // Example: a null requirement with force false returns OK without a dialog; with force
            // true a dialog still appears, with empty text.
            if ((requirement == null || requirement.IsEmpty()) && !force) return DialogResultCross.OK;
            return ShowInfo(requirement?.ToString() ?? string.Empty, MessageBoxButtonsCross.OKCancel, SystemIconsCross.Information);
        }

        public override void Log(string info, Color color, bool newLine, bool bold)
        {
            // Controls must be touched on the thread that created them; from a worker thread the
            // call is re-run through Invoke, which waits until the UI thread has appended the
            // text.
            if (InvokeRequired)
            {
                Invoke(new MethodInvoker(() => Log(info, color, newLine, bold)));
                return;
            }
            // Moving the selection to the end makes the colour and font set below apply only to
            // the appended text, not to earlier log lines.
            m_RichTextBoxLog.SelectionStart = m_RichTextBoxLog.TextLength;
            m_RichTextBoxLog.SelectionColor = color;
            // Built from the box's own font, so only the style changes between bold and regular.
            m_RichTextBoxLog.SelectionFont = new Font(m_RichTextBoxLog.Font, bold ? FontStyle.Bold : FontStyle.Regular);
            m_RichTextBoxLog.AppendText(newLine ? info + Environment.NewLine : info);
            // Keeps the newest entry in view.
            m_RichTextBoxLog.ScrollToCaret();
        }

        public override string GetSelectedCheckingVariantName()
        {
            // With nothing selected this gives an empty string rather than null.
            return m_ComboBoxVariants.SelectedItem as string ?? string.Empty;
        }

        /// <summary>
        /// Lists the variant names; the first one marked true is selected.
        /// </summary>
        public override void SetAvailableCheckingVariants(List<KeyValuePair<string, bool>> checkingVariants)
        {
            // Clearing the items also resets the selection to -1, so the SelectedIndex < 0 test
            // below sees only selections made in this loop.
            m_ComboBoxVariants.Items.Clear();
            foreach (var variant in checkingVariants)
            {
                var index = m_ComboBoxVariants.Items.Add(variant.Key);
                // Example: ("A", false), ("B", true), ("C", true) selects B; C is listed but not
                // selected. If no value is true, nothing is selected.
                if (variant.Value && m_ComboBoxVariants.SelectedIndex < 0) m_ComboBoxVariants.SelectedIndex = index;
            }
        }

        public override void UpdateCultureSpecificResources()
        {
            m_LabelVariants.Text = Telbetor.SF.Properties.Resources.C_CheckingVariant;
        }

        protected override void Dispose(bool disposing)
        {
            // The controller is not among the child controls, so it is disposed here explicitly.
            if (disposing) m_BackgroundProcedureController?.Dispose();
            base.Dispose(disposing);
        }

        /// <summary>
        /// Docked controls are laid out from the last added to the first, so the bottom and top
        /// panels take their edges first, then the info and input boxes, then the schema on the
        /// right, and the log fills what is left.
        /// </summary>
        private void InitializeComponent()
        {
            m_RichTextBoxLog = new RichTextBox();
            m_PictureBoxSchema = new PictureBox();
            m_ComboBoxVariants = new ComboBox();
            m_LabelVariants = new Label();
            m_ProgressBar = new ProgressBar();
            m_LabelMessage = new Label();
            m_InputBox = new InputBox();
            m_InfoBox = new InfoBox();
            var panelTop = new Panel();
            var panelBottom = new Panel();
            SuspendLayout();
            m_LabelVariants.Location = new Point(3, 6);
            m_LabelVariants.Name = "m_LabelVariants";
            m_LabelVariants.Size = new Size(120, 20);
            m_ComboBoxVariants.DropDownStyle = ComboBoxStyle.DropDownList;
            m_ComboBoxVariants.Location = new Point(126, 3);
            m_ComboBoxVariants.Name = "m_ComboBoxVariants";
            m_ComboBoxVariants.Size = new Size(250, 21);
            panelTop.Controls.AddRange(new Control[] { m_LabelVariants, m_ComboBoxVariants });
            panelTop.Dock = DockStyle.Top;
            panelTop.Height = 28;
            m_ProgressBar.Dock = DockStyle.Right;
            m_ProgressBar.Name = "m_ProgressBar";
            m_ProgressBar.Width = 200;
            m_LabelMessage.Dock = DockStyle.Fill;
            m_LabelMessage.Name = "m_LabelMessage";
            panelBottom.Controls.AddRange(new Control[] { m_LabelMessage, m_ProgressBar });
            panelBottom.Dock = DockStyle.Bottom;
            panelBottom.Height = 23;
            m_PictureBoxSchema.Dock = DockStyle.Right;
            m_PictureBoxSchema.Name = "m_PictureBoxSchema";
            m_PictureBoxSchema.SizeMode = PictureBoxSizeMode.Zoom;
            m_PictureBoxSchema.Width = 300;
            m_InputBox.Dock = DockStyle.Bottom;
            m_InputBox.Name = "m_InputBox";
            m_InfoBox.Dock = DockStyle.Bottom;
            m_InfoBox.Name = "m_InfoBox";
            m_RichTextBoxLog.Dock = DockStyle.Fill;
            m_RichTextBoxLog.Name = "m_RichTextBoxLog";
            m_RichTextBoxLog.ReadOnly = true;
            Controls.Add(m_RichTextBoxLog);
            Controls.Add(m_PictureBoxSchema);
            Controls.Add(m_InputBox);
            Controls.Add(m_InfoBox);
            Controls.Add(panelTop);
            Controls.Add(panelBottom);
            Name = "StepProcessSessionUserInterface";
            Size = new Size(700, 450);
            ResumeLayout(false);
        }
    }
}
