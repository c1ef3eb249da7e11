/*
 * Holds voltage, frequency and current readings that start as NaN, plus an error-flag dictionary
 * that starts empty. This lets readers tell missing values from zeros.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;

namespace Telbetor.Devices.Products.Communication.FS.Families.MRU200
{
    public class PreMeasureContainter
    {
        public PreMeasureContainter()
        {
            Voltage = Double.NaN;
            Frequency = Double.NaN;
            Current = Double.NaN;
            Errors = new Dictionary<ReMeasureContainterError, bool>();
        }

        [Category("Measure")]
        public double Voltage { get; set; }

        [Category("Measure")]
        public double Frequency { get; set; }

        [Category("Measure")]
        public double Current { get; set; }
        public Dictionary<ReMeasureContainterError, bool> Errors { get; set; }
    }
}
