/*
 * Holds a Re reading and a frequency that start as NaN, plus an empty error-flag dictionary.
 * Category groups the two readings under Measure in a property grid.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;

namespace Telbetor.Devices.Products.Communication.FS.Families.MRU200
{
    public class Re2ClampsMeasureContainter
    {
        public Re2ClampsMeasureContainter()
        {
            Re = Double.NaN;
            Frequency = Double.NaN;
            Errors = new Dictionary<ReMeasureContainterError, bool>();
        }

        [Category("Measure")]
        public double Frequency { get; set; }
        [Category("Measure")]
        public double Re { get; set; }
        public Dictionary<ReMeasureContainterError, bool> Errors { get; set; }
    }
}
