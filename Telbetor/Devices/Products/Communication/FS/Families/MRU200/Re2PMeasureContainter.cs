/*
 * Holds Re, auto-zero and frequency readings starting as NaN, an auto-zero enable flag, and an
 * error-flag dictionary that starts empty.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;

namespace Telbetor.Devices.Products.Communication.FS.Families.MRU200
{
    public class Re2PMeasureContainter
    {
        public Re2PMeasureContainter()
        {
            Re = Double.NaN;
            AutoZero = Double.NaN;
            Frequency = Double.NaN;
            Frequency = Double.NaN;
            Errors = new Dictionary<ReMeasureContainterError, bool>();
        }

        [Category("Measure")]
        public double Frequency { get; set; }

        [Category("Measure")]
        public double Re { get; set; }

        [Category("Measure")]
        public double AutoZero { get; set; }

        /// <summary>
        /// The constructor does not set this flag, so it starts false like any bool.
        /// </summary>
        [Category("Measure")]
        public bool AutoZeroEnable { get; set; }
        public Dictionary<ReMeasureContainterError, bool> Errors { get; set; }
    }
}
