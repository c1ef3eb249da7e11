using System;
using Telbetor.Data;
using Telbetor.Enums;
using Telbetor.Security;

namespace Telbetor.UI;

/// <summary>
/// Interface for processing user input requests. The window must not close after clicking on the hyperlink
/// </summary>
public interface IInputBox
{
	/// <summary>
	/// Method for selecting one value from an array.
	/// </summary>
	/// <param name="values">Array from which a single value should be selected</param>
	/// <param name="showCancel">Whether to display the Cancel button. If False - Esc key shouldn't close the dialog</param>
	/// <param name="message">Informational message</param>
	/// <param name="defaultSelectIndex">Index of item which should be selected by default. Could be equal to -1 indicating that there is
	/// no item selected</param>
	/// <returns>Returns a result for selecting one value: selected item and status</returns>
	InputBoxResult SelectOne(string[] values, bool showCancel, string message, int defaultSelectIndex);

	/// <summary>
	/// Method for entering a string
	/// </summary>
	/// <param name="stringValidationRule">Validation rule for the entire string</param>
	/// <param name="charValidationRule">Validation rule for the single character of the string as it is typed</param>
	/// <param name="showCancel">Whether to display the Cancel button. If False - Esc key shouldn't close the dialog</param>
	/// <param name="message">Informational message</param>
	/// <param name="invalidDataText">Error message</param>
	/// <param name="maxLength">Maximum length of the string</param>
	/// <returns>Returns a result for string input: entered string and status</returns>
	InputBoxResult GetString(ValidateString stringValidationRule, ValidateChar charValidationRule, bool showCancel, string message, string invalidDataText, int maxLength);

	/// <summary>
	/// Method for entering double
	/// </summary>
	/// <param name="decimalValidationRule">Validation rule for a decimal value</param>
	/// <param name="showCancel">Whether to display the Cancel button. If False - Esc key shouldn't close the dialog</param>
	/// <param name="message">Informational message</param>
	/// <param name="invalidDataText">Error message</param>
	/// <returns>Returns a result for decimal input: entered decimal and status</returns>
	InputBoxResult GetDouble(ValidateDecimal decimalValidationRule, bool showCancel, string message, string invalidDataText);

	/// <summary>
	/// Method for entering double with timer
	/// </summary>
	/// <param name="decimalValidationRule">Validation rule for a decimal value</param>
	/// <param name="showCancel">Whether to display the Cancel button. If False - Esc key shouldn't close the dialog</param>
	/// <param name="message">Informational message</param>
	/// <param name="invalidDataText">Error message</param>
	/// <param name="leftTime">The duration of the timer during which the data must be entered in seconds</param>
	/// <returns>Returns a result for decimal input: entered decimal and status</returns>
	InputBoxResult GetDouble(ValidateDecimal decimalValidationRule, bool showCancel, string message, string invalidDataText, uint leftTime);

	/// <summary>
	/// Method for entering two decimal values
	/// </summary>
	/// <param name="decimalEntryParameters">Entry text-validation rule pairs</param>
	/// <param name="showCancel">Whether to display the Cancel button. If False - Esc key shouldn't close the dialog</param>
	/// <param name="message">Informational message</param>
	/// <param name="invalidDataText">Error message</param>
	/// <returns>Returns a result for decimals input: entered decimals and status</returns>
	InputBoxResult GetDoubles(IncomparablePair<string, ValidateDecimal>[] decimalEntryParameters, bool showCancel, string message, string invalidDataText);

	/// <summary>
	/// Method for entering integer
	/// </summary>
	/// <param name="intValidationRule">Validation rule for an integer value</param>
	/// <param name="showCancel">Whether to display the Cancel button. If False - Esc key shouldn't close the dialog</param>
	/// <param name="message">Informational message</param>
	/// <param name="invalidDataText">Error message</param>
	/// <returns>Returns a result for integer input: entered integer and status</returns>
	InputBoxResult GetInt(ValidateInt intValidationRule, bool showCancel, string message, string invalidDataText);

	/// <summary>
	/// Method for entering integer with timer
	/// </summary>
	/// <param name="intValidationRule">Validation rule for an integer value</param>
	/// <param name="showCancel">Whether to display the Cancel button. If False - Esc key shouldn't close the dialog</param>
	/// <param name="message">Informational message</param>
	/// <param name="invalidDataText">Error message</param>
	/// <param name="leftTime">The duration of the timer during which the data must be entered in seconds</param>
	/// <returns>Returns a result for integer input: entered integer and status</returns>
	InputBoxResult GetInt(ValidateInt intValidationRule, bool showCancel, string message, string invalidDataText, uint leftTime);

	/// <summary>
	/// Method for entering user interface type
	/// </summary>
	/// <param name="expectedSymbols">Array of pairs of enum TEnumFlags flags which determine whether the action should be performed and Symbol Types</param>
	/// <param name="presetText">Optional text to preset</param>
	/// <returns>Returns a result for user interface input: TUI test read configuration</returns>
	UIModel<TEnumFlags> ReadUserInterface<TEnumFlags>((TEnumFlags, SymbolExpected, bool)[] expectedSymbols, string presetText) where TEnumFlags : struct, Enum;
}
