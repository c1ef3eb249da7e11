namespace Telbetor.Enums;

/// <summary>
/// Kinds of test session.
/// </summary>
public enum SessionTypes
{
    Smu,
    Pqs,
    PqsDca
}
