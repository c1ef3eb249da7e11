namespace System.Runtime.CompilerServices
{
    // net48 lacks the exception a switch expression throws; this is the one-line form the callers need.
    public sealed class SwitchExpressionException : InvalidOperationException
    {
        public SwitchExpressionException(object unmatchedValue) : base("Unmatched value: " + unmatchedValue) { UnmatchedValue = unmatchedValue; }
        public object UnmatchedValue { get; }
    }
}
