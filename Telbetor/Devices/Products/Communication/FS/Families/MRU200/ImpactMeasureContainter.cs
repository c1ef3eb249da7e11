/*
 * Holds five readings, each starting as NaN so unset values stand out. It also holds an error-flag
 * dictionary that starts empty rather than null.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;

namespace Telbetor.Devices.Products.Communication.FS.Families.MRU200
{
    public class ImpactMeasureContainter
    {
        public ImpactMeasureContainter()
        {
            Ze = Double.NaN;
            Rh = Double.NaN;
            Rs = Double.NaN;
            Delta = Double.NaN;
            Frequency = Double.NaN;
            Errors = new Dictionary<ReMeasureContainterError, bool>();
        }

        /// <summary>
        /// Category groups the five readings under Measure in a property grid, while Errors carries
        /// no category.
        /// </summary>
        [Category("Measure")]
        public double Frequency { get; set; }
        [Category("Measure")]
        public double Ze { get; set; }
        [Category("Measure")]
        public double Rh { get; set; }
        [Category("Measure")]
        public double Rs { get; set; }
        [Category("Measure")]
        public double Delta { get; set; }
        public Dictionary<ReMeasureContainterError, bool> Errors { get; set; }
    }
}
