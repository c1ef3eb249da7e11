namespace Telbetor.Enums;

/// <summary>
/// Whether a symbol is expected to be shown on a user interface under test.
/// </summary>
public enum SymbolExpected
{
    Missing,
    Present
}
