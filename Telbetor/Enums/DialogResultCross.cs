namespace Telbetor.Enums;

/// <summary>
/// The answer given in a dialog, independent of any UI toolkit.
/// </summary>
public enum DialogResultCross
{
    None,
    OK,
    Cancel,
    Abort,
    Retry,
    Ignore,
    Yes,
    No
}
