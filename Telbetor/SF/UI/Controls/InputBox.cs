using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;
using Telbetor.Data;
using Telbetor.Enums;
using Telbetor.Security;
using Telbetor.UI;
using Timer = System.Windows.Forms.Timer;

namespace Telbetor.SF.UI.Controls;

public class InputBox : DialogBox, IInputBox
{
    /// <summary>
    ///     Reguła walidacji wprowadzonej liczby integer.
    /// </summary>
    private ValidateInt m_IntValidationRule;

    /// <summary>
    ///     Reguła walidacji wprowadzonej liczby decimal.
    /// </summary>
    private ValidateDecimal m_DecimalValidationRule;

    /// <summary>
    ///     Reguła walidacji dla zestawu wprowadzonych danych.
    /// </summary>
    private List<ValidateDecimal> m_DecimalValidationRules;

    /// <summary>
    ///     Reguła walidacji wprowadzonego ciągu znaków.
    /// </summary>
    private ValidateString m_StringValidationRule;

    /// <summary>
    ///     Reguła walidacji wprowadzonego znaku (w oknie tekstowym).
    /// </summary>
    private ValidateChar m_CharValidationRule;

    /// <summary>
    ///     Stara kontrolka
    /// </summary>
    private Control m_Control;

    private InputBoxMode m_Mode;

    /// <summary>
    ///     Pokazuje, czy jest możliwość anulowania operacji.
    /// </summary>
    private bool m_ShowCancel;

    /// <summary>
    ///     Tekst okna dialogowego.
    /// </summary>
    private string m_Text;

    /// <summary>
    ///     Kontener
    /// </summary>
    private IContainer components;

    /// <summary>
    ///     Wskaźnik błędu
    /// </summary>
    private ErrorProvider m_ErrorProvider;

    /// <summary>
    ///     Komentarz
    /// </summary>
    private Label m_LabelMessage;

    /// <summary>
    ///     Tekst wyświetlany w przypadku wprowadzenia nieprawidłowych danych.
    /// </summary>
    private string m_InvalidDataText;

    /// <summary>
    ///     Button Cancel
    /// </summary>
    private Button m_ButtonCancel;

    /// <summary>
    ///     Button OK
    /// </summary>
    private Button m_ButtonAccept;

    private Timer m_Timer;
    private uint m_Timeleft;
    private Panel m_PanelButtons;

    /// <summary>
    ///     Nadrzędny konstruktor
    /// </summary>
    public InputBox()
    {
        InitializeComponent();
        m_Text = string.Empty;
        m_InvalidDataText = string.Empty;
        // A placeholder control gives m_Control a value before the first call, so the removal
        // checks and Text reads in the mode methods never see null.
        m_Control = new Control();
        m_ButtonAccept.Text = Telbetor.Properties.Resources.C_OK;
        m_ButtonCancel.Text = Telbetor.Properties.Resources.C_Cancel;
        m_DecimalValidationRules = new List<ValidateDecimal>();
        // Hooked once in the constructor. The handler does nothing unless the current control is a
        // grid.
        DialogBegun += InputBox_DialogBegun;
        m_LabelMessage.Font = SystemFonts.MessageBoxFont;
    }

    /// <summary>
    ///     Tekst komunikatu wyświetlanego w oknie.
    /// </summary>
    public string GetLabelMessageText => m_LabelMessage.Text;

    /// <summary>
    ///     Prosi użytkownika o wybranie jednego z podanych parametrów.
    /// </summary>
    /// <param name="values">Tablica elementów którą użytkownik ma wybrać.</param>
    /// <param name="showCancel">Informuje, czy operację wyboru(od 1 do N) można anulować.</param>
    /// <param name="message">Tekst wyświetlany w oknie.</param>
    /// <param name="defaultSelectIndex">Domyślna opcja do wybrania.</param>
    /// <returns>Wartość wprowadzona przez użytkownika.</returns>
    public InputBoxResult SelectOne(string[] values, bool showCancel, string message, int defaultSelectIndex)
    {
        var result = new InputBoxResult();
        // An empty list never shows the dialog. It returns Abort with an empty text.
        if (values.Length != 0)
        {
            var comboBox = new ComboBox();
            ParentForm.AcceptButton = m_ButtonAccept;
            ParentForm.CancelButton = m_ButtonCancel;
            // DropDownList limits the text to one of the given items, so the returned text is
            // always one of the values.
            comboBox.DropDownStyle = ComboBoxStyle.DropDownList;
            comboBox.Items.AddRange(values);
            // An out-of-range default index falls back to the first item. A negative index is
            // passed to the combo box unchanged.
            if (defaultSelectIndex < values.Length)
                comboBox.SelectedIndex = defaultSelectIndex;
            else
                comboBox.SelectedIndex = 0;
            m_Text = string.Empty;
            if (Controls.Contains(m_Control))
                Controls.Remove(m_Control);
            // Rules from earlier calls are cleared, so only the rules of the current mode apply on
            // accept.
            m_DecimalValidationRule = null;
            m_StringValidationRule = null;
            m_IntValidationRule = null;
            m_CharValidationRule = null;
            m_LabelMessage.Text = message;
            m_Mode = InputBoxMode.SelectionInput;
            m_ShowCancel = m_ButtonCancel.Visible = showCancel;

            AddComponent(comboBox);

            m_InvalidDataText = string.Empty;
            result.TextValue = string.Empty;

            // DialogBoxShow, Dialog and DialogBoxHide run in this order around the modal wait. The
            // result is read only after the dialog has been hidden.
            DialogBoxShow(this, EventArgs.Empty);
            Dialog();
            DialogBoxHide(EventArgs.Empty);

            // The text is filled in only on OK. Any other result returns the empty string set
            // before the dialog.
            if (DialogResult == DialogResult.OK) result.TextValue = m_Text;
        }
        else
        {
            result.TextValue = string.Empty;
            DialogResult = DialogResult.Abort;
        }

        result.DialogResult = WindowsFormsConverter.Convert(DialogResult);

        return result;
    }

    /// <summary>
    ///     Prosi użytkownika o wpisanie ciągu znaków od 0 do N
    /// </summary>
    /// <param name="stringValidationRule">Reguła walidacji ciągu znaków</param>
    /// <param name="charValidationRule">Reguła walidacji wprowadzonych znaków</param>
    /// <param name="showCancel">
    ///     Informuje, czy operację wyboru(od 1 do N) można anulować.
    /// </param>
    /// <param name="message">Tekst wyświetlany w oknie.</param>
    /// <param name="invalidDataText">Tekst wyświetlany w przypadku wprowadzenia nieprawidłowych danych.</param>
    /// <param name="maxLength">Maksymalna dopuszczalna ilość znaków.</param>
    /// <returns>Ciąg znaków wpisany przez użytkownika.</returns>
    public InputBoxResult GetString(ValidateString stringValidationRule, ValidateChar charValidationRule,
        bool showCancel, string message,
        string invalidDataText, int maxLength)
    {
        var textBox = new TextBox();
        var result = new InputBoxResult();
        if (string.IsNullOrEmpty(invalidDataText)) invalidDataText = Telbetor.Properties.Resources.M_DataIncorrect;
        ParentForm.AcceptButton = m_ButtonAccept;
        ParentForm.CancelButton = m_ButtonCancel;
        m_Text = string.Empty;
        // MaxLength is applied only for 0 through 32767. Any other value leaves the TextBox
        // default.
        if (maxLength > -1 && maxLength <= 32767) textBox.MaxLength = maxLength;
        if (Controls.Contains(m_Control))
            Controls.Remove(m_Control);
        m_DecimalValidationRule = null;
        m_StringValidationRule = stringValidationRule;
        m_CharValidationRule = charValidationRule;
        m_IntValidationRule = null;
        m_LabelMessage.Text = message;
        m_Mode = InputBoxMode.StringInput;
        m_ShowCancel = m_ButtonCancel.Visible = showCancel;

        AddComponent(textBox);

        m_InvalidDataText = invalidDataText;
        result.TextValue = string.Empty;

        DialogBoxShow(this, EventArgs.Empty);
        Dialog();
        DialogBoxHide(EventArgs.Empty);

        if (DialogResult == DialogResult.OK) result.TextValue = m_Text;

        result.DialogResult = WindowsFormsConverter.Convert(DialogResult);

        return result;
    }

    public InputBoxResult GetString(string defaultData, ValidateString stringValidationRule,
        ValidateChar charValidationRule, bool showCancel, string message, string invalidDataText, int maxLength)
    {
        var textBox = new TextBox();
        var result = new InputBoxResult();
        if (string.IsNullOrEmpty(invalidDataText)) invalidDataText = Telbetor.Properties.Resources.M_DataIncorrect;
        textBox.Text = defaultData;
        ParentForm.AcceptButton = m_ButtonAccept;
        ParentForm.CancelButton = m_ButtonCancel;
        m_Text = string.Empty;
        if (maxLength > -1 && maxLength <= 32767) textBox.MaxLength = maxLength;
        if (Controls.Contains(m_Control))
            Controls.Remove(m_Control);
        m_DecimalValidationRule = null;
        m_StringValidationRule = stringValidationRule;
        m_CharValidationRule = charValidationRule;
        m_IntValidationRule = null;
        m_LabelMessage.Text = message;
        m_Mode = InputBoxMode.StringInput;
        m_ShowCancel = m_ButtonCancel.Visible = showCancel;

        AddComponent(textBox);

        m_InvalidDataText = invalidDataText;
        result.TextValue = string.Empty;

        DialogBoxShow(this, EventArgs.Empty);
        Dialog();
        DialogBoxHide(EventArgs.Empty);

        if (DialogResult == DialogResult.OK) result.TextValue = m_Text;

        result.DialogResult = WindowsFormsConverter.Convert(DialogResult);

        return result;
    }

    /// <summary>
    ///     Invokes input box with a timer with timeout in seconds
    /// </summary>
    /// <param name="decimalValidationRule">Reguła walidacji wprowadzonej wartości</param>
    /// <param name="showCancel">Informuje, czy operację wyboru(od 1 do N) można anulować</param>
    /// <param name="message">Tekst wyświetlany w oknie.</param>
    /// <param name="invalidDataText">Tekst wyświetlany w przypadku wprowadzenia nieprawidłowych danych.</param>
    /// <param name="leftTime">Time to live in seconds</param>
    /// <returns>Wartość wprowadzona przez użytkownika.</returns>
    public InputBoxResult GetDouble(ValidateDecimal decimalValidationRule, bool showCancel, string message,
        string invalidDataText, uint leftTime)
    {
        // A fresh one-second timer is created for each timed call. leftTime counts whole ticks
        // before the dialog cancels itself.
        m_Timer = new Timer();
        m_Timer.Interval = 1000;
        m_Timer.Tick += Timer_Tick;
        m_Timeleft = leftTime;
        m_Timer.Start();
        return GetDouble(decimalValidationRule, showCancel, message, invalidDataText);
    }

    /// <summary>
    ///     Prosi użytkownika o wpisanie liczby z zakresu od 0 do N
    /// </summary>
    /// <param name="decimalValidationRule">Reguła walidacji wprowadzonej wartości</param>
    /// <param name="showCancel">Informuje, czy operację wyboru(od 1 do N) można anulować</param>
    /// <param name="message">Tekst wyświetlany w oknie.</param>
    /// <param name="invalidDataText">Tekst wyświetlany w przypadku wprowadzenia nieprawidłowych danych.</param>
    /// <returns>Wartość wprowadzona przez użytkownika.</returns>
    public InputBoxResult GetDouble(ValidateDecimal decimalValidationRule, bool showCancel, string message,
        string invalidDataText)
    {
        var textBox = new TextBox();
        var result = new InputBoxResult();
        if (string.IsNullOrEmpty(invalidDataText)) invalidDataText = Telbetor.Properties.Resources.M_DataIncorrect;
        m_Text = string.Empty;
        if (Controls.Contains(m_Control))
            Controls.Remove(m_Control);
        ParentForm.AcceptButton = m_ButtonAccept;
        ParentForm.CancelButton = m_ButtonCancel;
        m_DecimalValidationRule = decimalValidationRule;
        m_StringValidationRule = null;
        m_IntValidationRule = null;
        m_CharValidationRule = null;
        m_LabelMessage.Text = message;
        m_Mode = InputBoxMode.DecimalInput;
        m_ShowCancel = m_ButtonCancel.Visible = showCancel;

        AddComponent(textBox);

        m_InvalidDataText = invalidDataText;
        result.DoubleValue = 0.0;

        DialogBoxShow(this, EventArgs.Empty);
        Dialog();
        DialogBoxHide(EventArgs.Empty);

        // Only OK parses the text. Cancel and timeout return 0.0.
        if (DialogResult == DialogResult.OK) result.DoubleValue = double.Parse(m_Text, CultureInfo.CurrentCulture);

        result.DialogResult = WindowsFormsConverter.Convert(DialogResult);

        return result;
    }

    /// <summary>
    ///     Invokes input box with a timer with timeout in seconds
    /// </summary>
    /// <param name="intValidationRule">Reguła walidacji wprowadzonej wartości</param>
    /// <param name="showCancel">Informuje, czy operację wyboru(od 1 do N) można anulować</param>
    /// <param name="message">Tekst wyświetlany w oknie.</param>
    /// <param name="invalidDataText">Tekst wyświetlany w przypadku wprowadzenia nieprawidłowych danych.</param>
    /// <param name="leftTime">Time to live in seconds</param>
    /// <returns>Wartość wprowadzona przez użytkownika.</returns>
    public InputBoxResult GetInt(ValidateInt intValidationRule, bool showCancel, string message,
        string invalidDataText, uint leftTime)
    {
        m_Timer = new Timer();
        m_Timer.Interval = 1000;
        m_Timer.Tick += Timer_Tick;
        m_Timeleft = leftTime;
        m_Timer.Start();
        return GetInt(intValidationRule, showCancel, message, invalidDataText);
    }

    /// <summary>
    ///     Prosi użytkownika o wpisanie liczby z zakresu od 0 do N
    /// </summary>
    /// <param name="intValidationRule">Reguła walidacji wprowadzonej wartości</param>
    /// <param name="showCancel">Informuje, czy operację wyboru(od 1 do N) można anulować</param>
    /// <param name="message">Tekst wyświetlany w oknie.</param>
    /// <param name="invalidDataText">Tekst wyświetlany w przypadku wprowadzenia nieprawidłowych danych.</param>
    /// <returns>Wartość wprowadzona przez użytkownika.</returns>
    public InputBoxResult GetInt(ValidateInt intValidationRule, bool showCancel, string message,
        string invalidDataText)
    {
        var textBox = new TextBox();
        var result = new InputBoxResult();
        if (string.IsNullOrEmpty(invalidDataText)) invalidDataText = Telbetor.Properties.Resources.M_DataIncorrect;
        ParentForm.AcceptButton = m_ButtonAccept;
        ParentForm.CancelButton = m_ButtonCancel;
        m_Text = string.Empty;
        if (Controls.Contains(m_Control))
            Controls.Remove(m_Control);
        m_IntValidationRule = intValidationRule;
        m_StringValidationRule = null;
        m_DecimalValidationRule = null;
        m_CharValidationRule = null;
        m_LabelMessage.Text = message;
        m_Mode = InputBoxMode.IntInput;

        AddComponent(textBox);

        // Unlike the other modes, showCancel is applied after AddComponent here. AddComponent
        // positions the buttons from m_ShowCancel, so that layout uses the value left over from
        // the previous call.
        m_ShowCancel = m_ButtonCancel.Visible = showCancel;
        m_InvalidDataText = invalidDataText;
        result.IntegerValue = 0;

        DialogBoxShow(this, EventArgs.Empty);
        Dialog();
        DialogBoxHide(EventArgs.Empty);

        // Only OK parses the text. Cancel and timeout return 0.
        if (DialogResult == DialogResult.OK) result.IntegerValue = int.Parse(m_Text, CultureInfo.CurrentCulture);

        result.DialogResult = WindowsFormsConverter.Convert(DialogResult);

        return result;
    }

    /// <summary>
    ///     Prosi użytkownika o wpisanie M-liczb z zakresu od 0 do N, gdzie m-liczba parametrów
    /// </summary>
    /// <param name="decimalEntryParameters">
    ///     Zestaw nazw parametrów i reguł walidacji
    ///     wprowadzonych wartości
    /// </param>
    /// <param name="showCancel">Informuje, czy operację wyboru(od 1 do N) można anulować</param>
    /// <param name="message">Tekst wyświetlany w oknie.</param>
    /// <param name="invalidDataText">Tekst wyświetlany w przypadku wprowadzenia nieprawidłowych danych.</param>
    /// <returns>Wartość wprowadzona przez użytkownika.</returns>
    /// <exception cref="FormatException">Tekst wpisany nie jest liczbą.</exception>
    /// <exception cref="InvalidOperationException">
    ///     <paramref name="decimalEntryParameters" /> nie zawiera żadnych elementów.
    /// </exception>
    public InputBoxResult GetDoubles(
        IncomparablePair<string, ValidateDecimal>[] decimalEntryParameters, bool showCancel,
        string message, string invalidDataText)
    {
        return GetDoubles(decimalEntryParameters, showCancel, message, invalidDataText, null);
    }

    /// <summary>
    ///     Prosi użytkownika o wpisanie M-liczb z zakresu od 0 do N, gdzie m = ilość
    ///     parametrów do wpisania.
    /// </summary>
    /// <param name="decimalEntryParameters">
    ///     Zestaw nazw parametrów i reguł walidacji
    ///     wprowadzonych wartości.
    /// </param>
    /// <param name="showCancel">Informuje, czy operację wyboru(od 1 do N) można anulować.</param>
    /// <param name="message">Tekst wyświetlany w oknie.</param>
    /// <param name="invalidDataText">Tekst wyświetlany w przypadku wprowadzenia nieprawidłowych danych.</param>
    /// <param name="defaultValues">A set of default values for the input.</param>
    /// <returns>Wartość wprowadzona przez użytkownika.</returns>
    /// <exception cref="FormatException">Tekst wpisany nie jest liczbą.</exception>
    /// <exception cref="InvalidOperationException">
    ///     <paramref name="decimalEntryParameters" /> nie zawiera żadnych elementów.
    /// </exception>
    public InputBoxResult GetDoubles(
        IncomparablePair<string, ValidateDecimal>[] decimalEntryParameters, bool showCancel,
        string message, string invalidDataText, double[] defaultValues)
    {
        if (decimalEntryParameters.Length == 0) throw new InvalidOperationException();

        var grid = new DataGridView();
        var result = new InputBoxResult();
        var nameColumn = new DataGridViewTextBoxColumn();
        var valueColumn = new DataGridViewTextBoxColumn();
        // The grid adds 20 pixels of height per parameter, but for no more than 5 rows. For
        // example, 3 parameters add 60 pixels and 8 parameters add 100; further rows scroll. The
        // same amount is taken off again after the dialog closes.
        var gridHeightAdd = Math.Min(5, decimalEntryParameters.Length) * 20;
        if (string.IsNullOrEmpty(invalidDataText)) invalidDataText = Telbetor.Properties.Resources.M_DataIncorrect;
        nameColumn.ReadOnly = true;
        nameColumn.DefaultCellStyle.BackColor = BackColor;
        nameColumn.AutoSizeMode = DataGridViewAutoSizeColumnMode.AllCellsExceptHeader;
        valueColumn.ReadOnly = false;
        valueColumn.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
        valueColumn.ValueType = typeof(decimal);
        grid.BorderStyle = BorderStyle.Fixed3D;
        grid.ColumnHeadersVisible = false;
        grid.Columns.Add(nameColumn);
        grid.Columns.Add(valueColumn);
        grid.AllowUserToAddRows = false;
        grid.AllowUserToDeleteRows = false;
        grid.AllowUserToOrderColumns = false;
        grid.AllowUserToResizeRows = false;
        grid.RowHeadersVisible = false;
        grid.HorizontalScrollingOffset = 0;
        grid.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
        // The height grows before AddComponent runs, so the grid height derived there from the
        // button panel position already includes the added rows.
        Height += gridHeightAdd;

        foreach (var parameter in decimalEntryParameters)
        {
            m_DecimalValidationRules.Add(parameter.Value);
            grid.Rows.Add(parameter.Key);
            result.DoubleValues.Add(0.0);
        }

        m_Text = string.Empty;
        if (Controls.Contains(m_Control))
            Controls.Remove(m_Control);
        ParentForm.AcceptButton = m_ButtonAccept;
        ParentForm.CancelButton = m_ButtonCancel;
        m_DecimalValidationRule = null;
        m_StringValidationRule = null;
        m_IntValidationRule = null;
        m_CharValidationRule = null;
        m_LabelMessage.Text = message;
        m_Mode = InputBoxMode.DecimalsInput;

        // The rules list is rebuilt in parameter order. Index i of m_DecimalValidationRules then
        // matches grid row i, which the accept handler relies on when it looks rules up by row
        // index.
        m_DecimalValidationRules.Clear();
        foreach (var parameter in decimalEntryParameters) m_DecimalValidationRules.Add(parameter.Value);

        // Defaults are applied only to rows that exist. Extra default values are ignored, and rows
        // without a default start empty.
        if (defaultValues != null)
            for (var index = 0; index < Math.Min(grid.Rows.Count, defaultValues.Length); ++index)
                grid.Rows[index].Cells[1].Value = defaultValues[index];

        m_ShowCancel = m_ButtonCancel.Visible = showCancel;

        AddComponent(grid);

        grid.DataError += Grid_DataError;
        grid.CellValueChanged += Grid_CellValueChanged;
        grid.KeyPress += Grid_KeyPress;

        m_InvalidDataText = invalidDataText;

        DialogBoxShow(this, EventArgs.Empty);
        Dialog();
        DialogBoxHide(EventArgs.Empty);

        // Values are parsed with the current culture, the same culture whose decimal separator the
        // key filter allows.
        if (DialogResult == DialogResult.OK)
            foreach (DataGridViewRow row in grid.Rows)
                result.DoubleValues[row.Index] =
                    double.Parse(row.Cells[1].Value.ToString(), CultureInfo.CurrentCulture);

        // Restores the height added above, so repeated calls on the same instance do not keep
        // enlarging the panel.
        Height -= gridHeightAdd;

        result.DialogResult = WindowsFormsConverter.Convert(DialogResult);

        // Clearing after the dialog keeps rules from one call from leaking into a later GetDoubles
        // or other mode.
        m_DecimalValidationRules.Clear();
        return result;
    }

    /// <summary>
    ///     Prompts the user to read a set of user-interface symbols.
    /// </summary>
    /// <typeparam name="TEnumFlags">The UserInterface enumeration to use.</typeparam>
    /// <param name="expectedSymbols">A sequence of symbols to expect from the user.</param>
    /// <param name="presetText">A preparsed sequence of characters.</param>
    /// <returns>A <see cref="UIModel{TEnumFlags}" />.</returns>
    /// <exception cref="OperationCanceledException">The user cancelled the operation.</exception>
    public UIModel<TEnumFlags> ReadUserInterface<TEnumFlags>(
        ValueTuple<TEnumFlags, SymbolExpected, bool>[] expectedSymbols, string presetText)
        where TEnumFlags : struct, Enum
    {
        var form = new UI.Forms.ManualUserInterfaceReaderForm<TEnumFlags>(expectedSymbols, presetText);
        var result = form.ShowDialog(this);
        var model = form.GetResult();
        form.Close();
        form.Dispose();

        // The form is disposed before the result is checked. The model is read first, because it
        // cannot be read after disposal; anything other than OK is turned into a cancellation
        // exception.
        return result != DialogResult.OK
            ? throw new OperationCanceledException(Telbetor.Properties.Resources.E_OperationCancelledByUser)
            : model;
    }

    /// <summary>
    ///     Dodaje kontrolkę do okna
    /// </summary>
    /// <param name="control"></param>
    private void AddComponent(Control control)
    {
        m_ButtonCancel.Text = Properties.Resources.C_Cancel;
        // Places the accept button 81 pixels left of cancel, which is the 75-pixel button width
        // plus a 6-pixel gap. This is set before the width calculation below, which uses it.
        m_ButtonAccept.Left = m_ButtonCancel.Left - 81;
        var textBox = control as TextBox;
        var grid = control as DataGridView;

        // Only a TextBox, ComboBox or DataGridView becomes the active input control. For any other
        // type the previous m_Control stays in place.
        if ((textBox != null || control is ComboBox) | (grid != null))
        {
            m_Control = control;
            m_Control.Anchor = AnchorStyles.Top | AnchorStyles.Bottom;
            // The initial text is captured here. A default string set before AddComponent, as in
            // the overload with defaultData, is therefore already present in m_Text.
            m_Text = control.Text;
            control.Top = m_LabelMessage.Top + m_LabelMessage.Height + 3;
            control.TabIndex = 0;
            // A grid takes the full width minus a 4-pixel margin on each side. A text box or combo
            // box spans from the accept button's left edge to the cancel button's right edge, so
            // it lines up with the two buttons.
            control.Width = grid != null
                ? Width - 8
                : m_ButtonCancel.Left - m_ButtonAccept.Left + m_ButtonCancel.Width;
            control.Left = grid != null ? 4 : (Width - m_Control.Width) / 2;
            Controls.Add(control);
            m_Control.Focus();
            m_Control.Select();
        }

        if (grid != null)
            control.Height = m_PanelButtons.Top - control.Top - 4;
        else if (textBox != null)
        {
            control.TextChanged += Control_TextChanged;
            // The key filter is chosen by m_Mode. Each caller therefore sets the mode before
            // calling AddComponent.
            if (m_Mode == InputBoxMode.IntInput) control.KeyPress += TextBox_IntKeyPress;
            if (m_Mode == InputBoxMode.DecimalInput) control.KeyPress += TextBox_DecimalKeyPress;
            if (m_Mode == InputBoxMode.StringInput) control.KeyPress += TextBox_StringKeyPress;
        }

        // Without cancel, accept is centred. Otherwise it keeps its position left of cancel.
        if (!m_ShowCancel)
        {
            m_ButtonAccept.Left = (Width - m_ButtonAccept.Width) / 2;
            return;
        }

        m_ButtonAccept.Left = m_ButtonCancel.Left - 81;
    }

    private void TextBox_IntKeyPress(object sender, KeyPressEventArgs e)
    {
        var textBox = (TextBox)sender;
        // SelectionStart is cast to uint for the rule. A TextBox caret index is never negative, so
        // the cast cannot wrap.
        e.Handled = !ValidationRules.IntCharCorrect(e.KeyChar, textBox.Text,
            (uint)textBox.SelectionStart);
    }

    private void TextBox_DecimalKeyPress(object sender, KeyPressEventArgs e)
    {
        var textBox = (TextBox)sender;
        // When the separator is the first key typed into an empty box, a leading zero is inserted
        // and the caret is moved past it. For example, typing "," on a Polish culture gives "0,",
        // so the character check below sees a well-formed number prefix.
        if (textBox.Text.Length == 0 &&
            e.KeyChar.ToString().Equals(CultureInfo.CurrentUICulture.NumberFormat.NumberDecimalSeparator))
        {
            textBox.Text = "0";
            ++textBox.SelectionStart;
        }

        // The check runs after the leading zero is inserted. It therefore validates the key
        // against the adjusted text and caret position.
        e.Handled = !ValidationRules.DecimalCharCorrect(e.KeyChar, textBox.Text,
            (uint)textBox.SelectionStart);
    }

    private void TextBox_StringKeyPress(object sender, KeyPressEventArgs e)
    {
        if (m_CharValidationRule != null) e.Handled = !m_CharValidationRule(e.KeyChar);
    }

    private void Control_TextChanged(object sender, EventArgs e)
    {
        // Any edit clears the error icon beside the accept button, so a stale message does not
        // stay shown while the user corrects the entry.
        m_ErrorProvider.SetError(m_ButtonAccept, null);
    }

    /// <summary>
    ///     Zakończenie pracy wraz z zatwierdzeniem i zamknięciem okna dialogowego.
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private void ButtonAccept_Click(object sender, EventArgs? e)
    {
        // The timer exists only after a timed call, so it may be null. Stopping it first prevents
        // a pending tick from cancelling a dialog that was just accepted.
        try
        {
            m_Timer?.Stop();
        }
        catch
        {
            // ignored
        }

        var grid = m_Control as DataGridView;
        // Clears any earlier error before validating again. Each branch below sets a new error
        // only when the entry is rejected.
        m_ErrorProvider.SetError(m_ButtonAccept, string.Empty);
        if (grid != null)
        {
            var allRowsFilled = true;
            foreach (DataGridViewRow row in grid.Rows)
            {
                // A grid row counts as missing input when its value cell is null (never filled, or
                // cleared by Grid_DataError) or has empty text. The first such row stops the
                // check.
                if (row.Cells[1].Value == null)
                {
                    allRowsFilled = false;
                    break;
                }

                if (row.Cells[1].Value.ToString().Length == 0)
                {
                    allRowsFilled = false;
                    break;
                }
            }

            // A filled grid is accepted only when each row's value passes the rule of its row; the
            // first row that fails is named in the error.
            var rejected = allRowsFilled ? grid.Rows.Cast<DataGridViewRow>().FirstOrDefault(row => !m_DecimalValidationRules[row.Index](Convert.ToDouble(row.Cells[1].Value, CultureInfo.CurrentCulture))) : null;
            if (allRowsFilled && rejected == null)
            {
                DialogResult = DialogResult.OK;
                Finished = true;
            }
            else
            {
                m_ErrorProvider.SetIconPadding(m_ButtonAccept, -20);
                m_ErrorProvider.SetError(m_ButtonAccept, allRowsFilled ? m_InvalidDataText + " [" + rejected.Cells[0].Value + "]" : Telbetor.Properties.Resources.M_NoInputData);
            }
        }
        else
        {
            m_Text = m_Control.Text;
            // Empty text is always rejected with the no-input message, before any mode-specific
            // rule runs.
            if (m_Text.Length > 0)
            {
                switch (m_Mode)
                {
                    case InputBoxMode.IntInput:
                        // The text is read with the current culture, as GetInt reads it after the
                        // dialog closes, so the rule sees exactly the value that will be returned.
                        // Text that is no int (a lone '-', or too many digits pasted in) is
                        // refused here with the format message.
                        if (!int.TryParse(m_Text, NumberStyles.Integer, CultureInfo.CurrentCulture, out var intValue))
                        {
                            m_ErrorProvider.SetIconPadding(m_ButtonAccept, -20);
                            m_ErrorProvider.SetError(m_ButtonAccept, Telbetor.Properties.Resources.M_InvalidDataFormat);
                            return;
                        }

                        if (m_IntValidationRule != null)
                        {
                            if (m_IntValidationRule(intValue))
                            {
                                DialogResult = DialogResult.OK;
                                Finished = true;
                                return;
                            }

                            m_ErrorProvider.SetIconPadding(m_ButtonAccept, -20);
                            m_ErrorProvider.SetError(m_ButtonAccept, m_InvalidDataText);
                            return;
                        }

                        DialogResult = DialogResult.OK;
                        Finished = true;
                        return;

                    case InputBoxMode.DecimalInput:
                        // Same culture and styles as the final parse in GetDouble, so the rule
                        // checks the returned value; text that is no number (a lone '-', "1e") is
                        // refused here with the format message.
                        if (!double.TryParse(m_Text, NumberStyles.Float | NumberStyles.AllowThousands, CultureInfo.CurrentCulture, out var decimalValue))
                        {
                            m_ErrorProvider.SetIconPadding(m_ButtonAccept, -20);
                            m_ErrorProvider.SetError(m_ButtonAccept, Telbetor.Properties.Resources.M_InvalidDataFormat);
                            return;
                        }

                        if (m_DecimalValidationRule != null)
                        {
                            if (m_DecimalValidationRule(decimalValue))
                            {
                                DialogResult = DialogResult.OK;
                                Finished = true;
                                return;
                            }

                            m_ErrorProvider.SetIconPadding(m_ButtonAccept, -20);
                            m_ErrorProvider.SetError(m_ButtonAccept, m_InvalidDataText);
                            return;
                        }

                        DialogResult = DialogResult.OK;
                        Finished = true;
                        return;

                    case InputBoxMode.DecimalsInput:
                        var allRowsValid = true;
                        var parameterName = string.Empty;
                        if (m_Control is DataGridView view)
                        {
                            foreach (DataGridViewRow row in view.Rows)
                            {
                                var num = (double)row.Cells[1].Value;
                                if (!m_DecimalValidationRules[row.Index](num))
                                {
                                    allRowsValid = false;
                                    parameterName = row.Cells[0].Value.ToString();
                                    break;
                                }
                            }

                            if (m_DecimalValidationRule != null)
                            {
                                if (allRowsValid)
                                {
                                    DialogResult = DialogResult.OK;
                                    Finished = true;
                                }
                                else
                                {
                                    m_ErrorProvider.SetIconPadding(m_ButtonAccept, -20);
                                    m_ErrorProvider.SetError(m_ButtonAccept, m_InvalidDataText + " [" + parameterName + @"]");
                                }
                            }
                        }

                        if (!allRowsValid)
                            return;
                        DialogResult = DialogResult.OK;
                        Finished = true;
                        return;

                    case InputBoxMode.StringInput:
                        if (m_StringValidationRule != null)
                        {
                            if (m_StringValidationRule(m_Text))
                            {
                                DialogResult = DialogResult.OK;
                                Finished = true;
                                return;
                            }

                            m_ErrorProvider.SetIconPadding(m_ButtonAccept, -20);
                            m_ErrorProvider.SetError(m_ButtonAccept, m_InvalidDataText);
                            return;
                        }

                        DialogResult = DialogResult.OK;
                        Finished = true;
                        return;

                    case InputBoxMode.SelectionInput:
                        DialogResult = DialogResult.OK;
                        Finished = true;
                        return;

                    // An unknown mode closes the dialog with DialogResult.None rather than OK.
                    default:
                        DialogResult = DialogResult.None;
                        Finished = true;
                        return;
                }
            }

            m_ErrorProvider.SetIconPadding(m_ButtonAccept, -20);
            m_ErrorProvider.SetError(m_ButtonAccept, Telbetor.Properties.Resources.M_NoInputData);
        }
    }

    private void InputBox_DialogBegun(object sender, DialogBoxDialogBegunEventArgs e)
    {
        var grid = m_Control as DataGridView;
        if (grid == null)
            return;
        // In grid mode, editing starts on the value cell of the first row, so the user can type at
        // once. GetDoubles throws on an empty parameter array, so row 0 always exists when the
        // grid is present.
        grid.CurrentCell = grid[1, 0];
        grid.CurrentCell.Selected = true;
        grid.BeginEdit(true);
    }

    private void InputBox_Load(object sender, EventArgs e)
    {
    }

    private void Timer_Tick(object sender, EventArgs e)
    {
        // The label shows the remaining count before it is decremented. With leftTime 3 it shows
        // 3, 2, 1, 0, and cancel fires on the next tick, about four seconds in total.
        m_ButtonCancel.Text = Properties.Resources.C_Cancel + " (" + m_Timeleft + ")";
        // Zero means the countdown is exhausted. Because m_Timeleft is unsigned, the check avoids
        // wrapping below zero.
        if (m_Timeleft > 0U)
        {
            --m_Timeleft;
        }
        else
        {
            m_Timer.Stop();
            // Timeout goes through the normal cancel path. The dialog therefore ends with
            // DialogResult.Cancel, exactly as a user cancel does.
            ButtonCancel_Click(sender, e);
        }
    }

    private void Grid_DataError(object sender, DataGridViewDataErrorEventArgs e)
    {
        // Any cell value the grid cannot convert to decimal is reported beside the accept button,
        // and the cell is then cleared to null. A later accept then finds an empty row and shows
        // the no-input message, instead of the dialog closing with a bad value.
        m_ErrorProvider.SetIconPadding(m_ButtonAccept, -20);
        m_ErrorProvider.SetError(m_ButtonAccept, Telbetor.Properties.Resources.M_InvalidDataFormat);
        ((DataGridView)sender)[e.ColumnIndex, e.RowIndex].Value = null;
        // Leaving Cancel false lets the grid accept the cleared cell and move on, rather than
        // holding the user inside the failing edit.
        e.Cancel = false;
    }

    private void Grid_CellValueChanged(object sender, DataGridViewCellEventArgs e)
    {
        m_ErrorProvider.SetError(m_ButtonAccept, string.Empty);
    }

    private void Grid_KeyPress(object sender, KeyPressEventArgs e)
    {
        switch (e.KeyChar)
        {
            // Enter is consumed here and sent to the accept logic. This keeps the grid's own Enter
            // handling from moving the current cell down a row.
            case '\r':
                // Marked handled before the accept call, so the key is consumed even when
                // validation keeps the dialog open.
                e.Handled = true;
                ButtonAccept_Click(sender, e);
                break;
            default:
                // Outside the Enter key, only digits and the current UI culture's decimal
                // separator get through. Minus signs, spaces and control keys such as Backspace
                // are suppressed as well.
                e.Handled = !char.IsDigit(e.KeyChar)
                            && !e.KeyChar.ToString().Equals(CultureInfo.CurrentUICulture.NumberFormat
                                .NumberDecimalSeparator);
                break;
        }
    }

    private void ButtonCancel_Click(object sender, EventArgs e)
    {
        try
        {
            m_Timer?.Stop();
        }
        catch
        {
            // ignored
        }

        m_ErrorProvider.SetError(m_ButtonAccept, string.Empty);
        DialogResult = DialogResult.Cancel;
        Finished = true;
    }

    protected override void Dispose(bool disposing)
    {
        // components owns the ErrorProvider, so disposing it releases the error provider too.
        if (disposing && components != null) components.Dispose();
        base.Dispose(disposing);
    }

    #region Windows Form Designer generated code

    /// <summary>
    ///     Required method for Designer support - do not modify
    ///     the contents of this method with the code editor.
    /// </summary>
    private void InitializeComponent()
    {
        components = new Container();
        m_ErrorProvider = new ErrorProvider(components);
        m_LabelMessage = new Label();
        m_ButtonCancel = new Button();
        m_ButtonAccept = new Button();
        m_PanelButtons = new Panel();
        ((ISupportInitialize)m_ErrorProvider).BeginInit();
        m_PanelButtons.SuspendLayout();
        SuspendLayout();
        //
        // m_ErrorProvider
        //
        m_ErrorProvider.BlinkStyle = ErrorBlinkStyle.AlwaysBlink;
        m_ErrorProvider.ContainerControl = this;
        //
        // m_LabelMessage
        //
        m_LabelMessage.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
        m_LabelMessage.Location = new Point(8, 4);
        m_LabelMessage.Name = "m_LabelMessage";
        m_LabelMessage.Size = new Size(282, 35);
        m_LabelMessage.TabIndex = 4;
        m_LabelMessage.TextAlign = ContentAlignment.MiddleCenter;
        //
        // m_ButtonCancel
        //
        m_ButtonCancel.Anchor = AnchorStyles.Top | AnchorStyles.Bottom;
        m_ButtonCancel.BackColor = SystemColors.Control;
        m_ButtonCancel.DialogResult = DialogResult.Cancel;
        m_ButtonCancel.Location = new Point(150, 6);
        m_ButtonCancel.Name = "m_ButtonCancel";
        m_ButtonCancel.Size = new Size(75, 23);
        m_ButtonCancel.TabIndex = 6;
        m_ButtonCancel.UseVisualStyleBackColor = false;
        m_ButtonCancel.Click += ButtonCancel_Click;
        //
        // m_ButtonAccept
        //
        m_ButtonAccept.Anchor = AnchorStyles.Top | AnchorStyles.Bottom;
        m_ButtonAccept.BackColor = SystemColors.Control;
        m_ButtonAccept.Location = new Point(69, 6);
        m_ButtonAccept.Name = "m_ButtonAccept";
        m_ButtonAccept.Size = new Size(75, 23);
        m_ButtonAccept.TabIndex = 5;
        m_ButtonAccept.UseVisualStyleBackColor = false;
        m_ButtonAccept.Click += ButtonAccept_Click;
        //
        // m_PanelButtons
        //
        m_PanelButtons.BackColor = SystemColors.Control;
        m_PanelButtons.Controls.Add(m_ButtonAccept);
        m_PanelButtons.Controls.Add(m_ButtonCancel);
        m_PanelButtons.Dock = DockStyle.Bottom;
        m_PanelButtons.Location = new Point(0, 76);
        m_PanelButtons.Name = "m_PanelButtons";
        m_PanelButtons.Size = new Size(300, 34);
        m_PanelButtons.TabIndex = 7;
        //
        // InputBox
        //
        AutoScaleDimensions = new SizeF(6F, 13F);
        AutoScaleMode = AutoScaleMode.Font;
        Controls.Add(m_PanelButtons);
        Controls.Add(m_LabelMessage);
        MinimumSize = new Size(300, 100);
        Name = "InputBox";
        Size = new Size(300, 110);
        Load += InputBox_Load;
        ((ISupportInitialize)m_ErrorProvider).EndInit();
        m_PanelButtons.ResumeLayout(false);
        ResumeLayout(false);
    }

    #endregion
}
