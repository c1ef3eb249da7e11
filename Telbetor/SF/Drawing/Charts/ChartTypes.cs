namespace Telbetor.SF.Drawing.Charts;

/// <summary>chart types</summary>
public enum ChartTypes
{

    /// <summary> Line (with marker)</summary>
    Line,
    /// <summary>Line (without marker)</summary>
    LineOnly,

    /// <summary> Column </summary>
    Column,

    /// <summary>Pie (single series only)</summary>
    Pie,

    /// <summary>Scatter (compares pairs of values)</summary>
    Scatter
}
