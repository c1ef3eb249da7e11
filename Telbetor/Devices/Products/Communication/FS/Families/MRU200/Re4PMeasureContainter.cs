/*
 * Holds Re, Rh, Rs, Delta and frequency readings, each starting as NaN so that unset values differ
 * from zero. It also holds an error-flag dictionary that starts empty rather than null.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;

namespace Telbetor.Devices.Products.Communication.FS.Families.MRU200
{
    public class Re4PMeasureContainter
    {
        public Re4PMeasureContainter()
        {
            Re = Double.NaN;
            Rh = Double.NaN;
            Rs = Double.NaN;
            Delta = Double.NaN;
            Frequency = Double.NaN;
            Errors = new Dictionary<ReMeasureContainterError, bool>();
        }

        /// <summary>
        /// Category puts all five readings under Measure in a property grid, and Errors stays
        /// uncategorized.
        /// </summary>
        [Category("Measure")]
        public double Frequency { get; set; }

        [Category("Measure")]
        public double Re { get; set; }

        [Category("Measure")]
        public double Rh { get; set; }

        [Category("Measure")]
        public double Rs { get; set; }

        [Category("Measure")]
        public double Delta { get; set; }
        public Dictionary<ReMeasureContainterError, bool> Errors { get; set; }
    }
}
