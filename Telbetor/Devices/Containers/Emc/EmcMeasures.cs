/*
 * Stores one channel's readings as three parallel lists of value, display text and timestamp.
 * AddMeasure appends to all three together, and Reset clears all three while keeping the limits
 * and the name. Statistics and limit checks are computed from the full lists on every read.
 * Minimal, Maximal and Avg use LINQ Min, Max and Average, which throw InvalidOperationException on
 * an empty list, so those properties, their text variants and the limit flags need at least one
 * reading. Last, LastText and the time properties return defaults instead.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Telbetor.Devices.Containers.Emc;

public class EmcMeasures
{
    public EmcMeasures(double limitUp, double limitDown)
    {
        Results = new List<double>();
        ResultsText = new List<string>();
        Times = new List<DateTime>();
        LimitDown = limitDown;
        LimitUp = limitUp;
        MeasureName = string.Empty;
    }

    public double Minimal => Results.Min();

    /// <summary>
    /// The text comes from the first index that holds the minimum. With values 3, 1, 1 the text of
    /// the second reading is returned.
    /// </summary>
    public string MinimalText => ResultsText[Results.IndexOf(Minimal)];

    public double Maximal => Results.Max();

    public string MaximalText => ResultsText[Results.IndexOf(Maximal)];

    public double Avg => Results.Average();

    public double Last => Results.LastOrDefault();

    public string LastText => ResultsText.LastOrDefault();

    public int ResultsCount => Results.Count;
    public double LimitUp { get; set; }

    public double LimitDown { get; set; }

    public string MeasureName { get; set; }

    /// <summary>
    /// The comparisons are strict, so a maximum exactly equal to LimitUp does not count as
    /// exceeding it.
    /// </summary>
    public bool LimitUpOccured => Maximal > LimitUp;

    public bool LimitDownOccured => Minimal < LimitDown;

    public bool LimitOccured => LimitUpOccured || LimitDownOccured;

    public DateTime GetLastTime => Times.LastOrDefault();

    public DateTime GetFirstTime => Times.FirstOrDefault();

    /// <summary>
    /// Spans the first and last timestamps in insertion order, not the earliest and latest. The
    /// span is zero when there are no readings, because both ends default.
    /// </summary>
    public TimeSpan GetTimeOfMeasure => GetLastTime - GetFirstTime;

    private List<double> Results { get; set; }

    private List<string> ResultsText { get; set; }

    private List<DateTime> Times { get; set; }

    public void AddMeasure(double measure, string measureText, DateTime dateTime)
    {
        Results.Add(measure);
        ResultsText.Add(measureText);
        Times.Add(dateTime);
    }

    public void Reset()
    {
        Results.Clear();
        ResultsText.Clear();
        Times.Clear();
    }
}
