/*
 * Holds two resistance readings, both NaN until set. The internal constructor limits creation to
 * this assembly, while the setters stay public.
 */
using System;

namespace Telbetor.Devices.Products.Communication.FS
{
    public class RBeepRContResistanceMeasurementResult
    {
        internal RBeepRContResistanceMeasurementResult()
        {
            RContRBeepPlusResistance = Double.NaN;
            RContMinusResistance = Double.NaN;
        }

        public double RContRBeepPlusResistance { get; set; }
        public double RContMinusResistance { get; set; }
    }
}
