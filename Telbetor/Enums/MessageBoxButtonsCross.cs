namespace Telbetor.Enums;

/// <summary>
/// The buttons a message box offers, independent of any UI toolkit; None shows no button.
/// </summary>
public enum MessageBoxButtonsCross
{
    None,
    OK,
    OKCancel,
    AbortRetryIgnore,
    YesNoCancel,
    YesNo,
    RetryCancel
}
