namespace Telbetor.Enums;

/// <summary>
/// The icon a message box shows, independent of any UI toolkit.
/// </summary>
public enum SystemIconsCross
{
    None,
    Application,
    Asterisk,
    Error,
    Exclamation,
    Hand,
    Information,
    Question,
    Shield,
    Warning,
    WinLogo
}
