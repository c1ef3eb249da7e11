/*
 * Holds an auto-zero reading, a completion flag and error flags. AutoZero starts as NaN so that an
 * unset value differs from a real zero.
 */
using System;
using System.Collections.Generic;

namespace Telbetor.Devices.Products.Communication.FS.Families.MRU200
{
    public class AutoZeroMeasureContainter
    {
        public AutoZeroMeasureContainter()
        {
            AutoZero = Double.NaN;
            Errors = new Dictionary<ReMeasureContainterError, bool>();
        }

        public double AutoZero { get; set; }
        public bool AutoZeroComplete { get; set; }
        public Dictionary<ReMeasureContainterError, bool> Errors { get; set; }
    }
}
