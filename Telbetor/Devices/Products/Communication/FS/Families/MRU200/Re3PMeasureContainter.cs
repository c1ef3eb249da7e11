/*
 * Holds frequency, Re, Rh, Rs and Delta readings starting as NaN, a battery flag, and an
 * error-flag dictionary that starts empty rather than null.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;

namespace Telbetor.Devices.Products.Communication.FS.Families.MRU200
{
    public class Re3PMeasureContainter
    {
        public Re3PMeasureContainter()
        {
            Re = Double.NaN;
            Rh = Double.NaN;
            Rs = Double.NaN;
            Delta = Double.NaN;
            Frequency = Double.NaN;
            Errors = new Dictionary<ReMeasureContainterError, bool>();
        }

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

        /// <summary>
        /// The only Measure property that does not start as NaN: the constructor leaves it false.
        /// </summary>
        [Category("Measure")]
        public bool BatteryState { get; set; }
        public Dictionary<ReMeasureContainterError, bool> Errors { get; set; }

    }
}
