/*
 * Holds one set of resistivity results together with error flags keyed by
 * ReMeasureContainterError. Every number starts at NaN, so values that were never filled in stay
 * distinct from a real zero.
 */
using System.Collections.Generic;

namespace Telbetor.Devices.Products.Communication.FS.Families.MRU200
{
    public class ResistivityMeasureContainter
    {
        public ResistivityMeasureContainter()
        {
            this.Frequency = double.NaN;
            this.ResistivityMeter = double.NaN;
            this.ResistivityFoot = double.NaN;
            this.Rh = double.NaN;
            this.Rs = double.NaN;
            this.Delta = double.NaN;
            // The dictionary starts empty, so an absent key means that flag was never set.
            this.Errors = new Dictionary<ReMeasureContainterError, bool>();
        }

        public double Frequency { get; set; }

        public double ResistivityMeter { get; set; }

        public double ResistivityFoot { get; set; }

        public double Rh { get; set; }

        public double Rs { get; set; }

        public double Delta { get; set; }
        public Dictionary<ReMeasureContainterError, bool> Errors { get; set; }
    }
}
