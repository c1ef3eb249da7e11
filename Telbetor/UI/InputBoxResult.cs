/*
 * Carries an input dialog's values and its DialogResultCross outcome, starting from zero, empty
 * text, None and an empty DoubleValues collection that callers fill in place.
 */
using System.Collections.ObjectModel;
using Telbetor.Enums;

namespace Telbetor.UI;

public class InputBoxResult
{
    public InputBoxResult()
    {
        DoubleValue = 0;
        IntegerValue = 0;
        TextValue = string.Empty;
        DialogResult = DialogResultCross.None;
        DoubleValues = [];
    }

    public string TextValue { get; set; }

    public int IntegerValue { get; set; }

    public Collection<double> DoubleValues { get; private set; }

    public double DoubleValue { get; set; }

    public DialogResultCross DialogResult { get; set; }
}
