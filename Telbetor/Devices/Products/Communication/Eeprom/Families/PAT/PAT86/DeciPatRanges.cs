/*
 * Holds either an entry of a measurement range table (min, max and the multiplier, prefix and unit
 * used in that range) or a measured value placed in one of those ranges. GetDeciPatRanges scans a
 * table of entries and returns a value-style instance that carries the matching entry's format,
 * clamping values outside the table to its ends with IsTooLow or IsTooHigh set. FloatToDeciPat
 * then turns that instance into a DeciPat. The unused fields of each kind are NaN, which is how
 * the two kinds are told apart.
 */
using System.Linq;
using Telbetor.Devices.Products.Communication.Eeprom.Families.PAT.PAT86.Containers;
using Telbetor.Devices.Products.Communication.Eeprom.Families.PAT.PAT86.Enums;

namespace Telbetor.Devices.Products.Communication.Eeprom.Families.PAT.PAT86
{
    public class DeciPatRanges
    {
        public DeciPatRanges(float value, short multiplier, DeciPatPrefix prefix, DeciPatUnit unit, bool isToLow,
            bool isToHigh)
        {
            Value = value;
            MinRange = double.NaN;
            MaxRange = double.NaN;
            Multiplier = multiplier;
            Prefix = prefix;
            Unit = unit;
            IsTooLow = isToLow;
            IsTooHigh = isToHigh;
        }

        /// <summary>
        /// Range entries leave IsTooLow and IsTooHigh false and Value NaN, so passing a bare range
        /// entry to FloatToDeciPat gives an empty DeciPat.
        /// </summary>
        public DeciPatRanges(double minRange, double maxRange, short multiplier, DeciPatPrefix prefix, DeciPatUnit unit)
        {
            Value = float.NaN;
            MinRange = minRange;
            MaxRange = maxRange;
            Multiplier = multiplier;
            Prefix = prefix;
            Unit = unit;
        }

        /// <summary>
        /// This empty instance means no range applies, and because Value is NaN FloatToDeciPat maps
        /// it to a default DeciPat.
        /// </summary>
        public DeciPatRanges()
        {
            Value = float.NaN;
            MinRange = double.NaN;
            MaxRange = double.NaN;
            Multiplier = 0;
            Prefix = DeciPatPrefix.none;
            Unit = DeciPatUnit.None;
            IsTooLow = false;
            IsTooHigh = false;
        }

        public short Multiplier { get; private set; }
        public DeciPatPrefix Prefix { get; private set; }
        public DeciPatUnit Unit { get; private set; }
        public bool IsTooLow { get; private set; }
        public bool IsTooHigh { get; private set; }
        public double MinRange { get; private set; }
        public double MaxRange { get; private set; }
        public float Value { get; private set; }

        public static DeciPat FloatToDeciPat(DeciPatRanges deciPatRanges)
        {
            return float.IsNaN(deciPatRanges.Value)
                ? new DeciPat()
                : new DeciPat((decimal)deciPatRanges.Value, deciPatRanges.Prefix, deciPatRanges.Unit,
                    deciPatRanges.Multiplier,
                    deciPatRanges.IsTooLow, deciPatRanges.IsTooHigh);
        }

        /// <summary>
        /// The table must be non-empty and ordered so that its first entry has the lowest MinRange
        /// and its last the highest MaxRange, since only those two are used for clamping. The first
        /// entry whose closed interval holds the value wins: with ranges [0,10] and [10,100], a
        /// value of 10 takes the first.
        /// </summary>
        public static DeciPatRanges GetDeciPatRanges(DeciPatRanges[] deciPatRanges, float value)
        {
            var minimalRange = deciPatRanges[0];
            var maximalRange = deciPatRanges[deciPatRanges.Length - 1];
            var isTooHigh = false;
            var isTooLow = false;
            foreach (var index in
                     deciPatRanges.Where(index => value >= index.MinRange && value <= index.MaxRange))
                return new DeciPatRanges(value, index.Multiplier, index.Prefix, index.Unit, isTooLow, isTooHigh);
            // Example: if the top range ends at 100, a value of 150 comes back as 100 with
            // IsTooHigh set and that range's multiplier, prefix and unit.
            if (value > maximalRange.MaxRange)
            {
                isTooHigh = true;
                return new DeciPatRanges((float)maximalRange.MaxRange, maximalRange.Multiplier, maximalRange.Prefix,
                    maximalRange.Unit,
                    isTooLow, isTooHigh);
            }
            // A value that reaches here without being below the minimum either fell into a gap
            // between ranges or is NaN, because every comparison with NaN is false; both cases
            // return the empty instance.
            if (!(value < minimalRange.MinRange))
                return new DeciPatRanges();
            isTooLow = true;
            return new DeciPatRanges((float)minimalRange.MinRange, minimalRange.Multiplier, minimalRange.Prefix,
                minimalRange.Unit,
                isTooLow, isTooHigh);
        }
    }
}
