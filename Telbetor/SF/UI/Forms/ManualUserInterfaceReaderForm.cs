/*
 * Shows a dialog in which the operator types the displayed text and ticks the display symbols
 * seen; GetResult then turns the form's state into a UIModel. Each expected symbol becomes a check
 * box holding its flag value, and GetResult gathers the checked ones both as an array and as one
 * combined flags value.
 */
using System;
using System.Drawing;
using System.Globalization;
using System.Linq;
using System.Windows.Forms;
using Telbetor.Data;
using Telbetor.Enums;

namespace Telbetor.SF.UI.Forms
{
    /// <summary>
    /// Lets the operator read a device display by hand: the shown text and one check box per
    /// expected symbol, checked where the symbol is expected present. Read-only symbols keep their
    /// state.
    /// </summary>
    public class ManualUserInterfaceReaderForm<TEnumFlags> : Form where TEnumFlags : struct, Enum
    {
        private TextBox m_TextBoxText;
        private FlowLayoutPanel m_PanelSymbols;
        private Button m_ButtonOk;
        private Button m_ButtonCancel;

        public ManualUserInterfaceReaderForm((TEnumFlags, SymbolExpected, bool)[] expectedSymbols, string presetText)
        {
            InitializeComponent();
            m_TextBoxText.Text = presetText ?? string.Empty;
            m_ButtonOk.Text = Telbetor.Properties.Resources.C_OK;
            m_ButtonCancel.Text = Telbetor.Properties.Resources.C_Cancel;
            foreach (var symbol in expectedSymbols)
            {
                // The enum value is kept in Tag so GetResult reads it back without parsing text; a
                // disabled box keeps the state set here.
                m_PanelSymbols.Controls.Add(new CheckBox { Text = symbol.Item1.ToString(), Tag = symbol.Item1, Checked = symbol.Item2 == SymbolExpected.Present, Enabled = !symbol.Item3, AutoSize = true });
            }
        }

        /// <summary>
        /// The reading as the operator left it; the numeric value is set when the text parses in the
        /// current culture.
        /// </summary>
        public UIModel<TEnumFlags> GetResult()
        {
            // Disabled boxes are counted too, so a read-only symbol expected present always
            // appears in the result.
            var symbols = m_PanelSymbols.Controls.OfType<CheckBox>().Where(x => x.Checked).Select(x => (TEnumFlags)x.Tag).ToArray();
            // On failure value is 0, so NumericValue is 0 whenever IsNumericValueParseable is
            // false.
            var isNumeric = decimal.TryParse(m_TextBoxText.Text, NumberStyles.Float, CultureInfo.CurrentCulture, out var value);
            // Symbols ORs the checked flags: checked values 1 and 4 give 5, and with none checked
            // it is the enum value 0.
            return new UIModel<TEnumFlags>
            {
                TimeStamp = DateTimeOffset.Now,
                Text = m_TextBoxText.Text,
                IsNumericValueParseable = isNumeric,
                NumericValue = value,
                NumericValueWithoutMultiplier = value,
                SymbolsArray = symbols,
                Symbols = (TEnumFlags)System.Enum.ToObject(typeof(TEnumFlags), symbols.Aggregate(0UL, (flags, x) => flags | Convert.ToUInt64(x, CultureInfo.InvariantCulture)))
            };
        }

        private void InitializeComponent()
        {
            m_TextBoxText = new TextBox();
            m_PanelSymbols = new FlowLayoutPanel();
            m_ButtonOk = new Button();
            m_ButtonCancel = new Button();
            SuspendLayout();
            m_TextBoxText.Location = new Point(12, 12);
            m_TextBoxText.Name = "m_TextBoxText";
            m_TextBoxText.Size = new Size(360, 20);
            m_PanelSymbols.AutoScroll = true;
            m_PanelSymbols.Location = new Point(12, 38);
            m_PanelSymbols.Name = "m_PanelSymbols";
            m_PanelSymbols.Size = new Size(360, 150);
            m_ButtonOk.DialogResult = DialogResult.OK;
            m_ButtonOk.Location = new Point(216, 194);
            m_ButtonOk.Name = "m_ButtonOk";
            m_ButtonOk.Size = new Size(75, 23);
            m_ButtonCancel.DialogResult = DialogResult.Cancel;
            m_ButtonCancel.Location = new Point(297, 194);
            m_ButtonCancel.Name = "m_ButtonCancel";
            m_ButtonCancel.Size = new Size(75, 23);
            AcceptButton = m_ButtonOk;
            CancelButton = m_ButtonCancel;
            ClientSize = new Size(384, 229);
            Controls.AddRange(new Control[] { m_TextBoxText, m_PanelSymbols, m_ButtonOk, m_ButtonCancel });
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "ManualUserInterfaceReaderForm";
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
