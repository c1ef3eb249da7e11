namespace Telbetor.SF.Drawing.Charts;

/// <summary>Representation of value on axis of Y in chart</summary>
public enum RepresentationValues
{
    /// <summary>Floating point value</summary>
    FloatingPointValues,
    /// <summary>Time as hh:mm:ss</summary>
    TimeValues
}
