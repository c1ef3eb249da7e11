/*
 * Carries one frequency and current reading, both starting as NaN until something sets them.
 */
using System;

namespace Telbetor.Devices.Products.Communication.FS.Families.MRU200
{
    public class CurrentMeasureContainter
    {
        public CurrentMeasureContainter()
        {
            Frequency = Double.NaN;
            Current = Double.NaN;

        }
        public double Frequency { get; set; }
        public double Current { get; set; }

    }



}
