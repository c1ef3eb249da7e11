/*
 * Extension method that turns a HarmonicCountEnum into its harmonic count: 50, 65 or 40, and 0 for
 * NotDefined. Any other value throws IndexOutOfRangeException.
 */
using System;

namespace Telbetor.Devices.Products.Communication.PQM.Enums
{
    public static class HarmonicCountEnumHelper
    {
        public static int HarmonicCountEnumToInt(this HarmonicCountEnum harmonicCount)
        {
            return harmonicCount switch
            {
                HarmonicCountEnum.Count50 => 50,
                HarmonicCountEnum.Count65 => 65,
                HarmonicCountEnum.Count40 => 40,
                HarmonicCountEnum.NotDefined => 0,
                _ => throw new IndexOutOfRangeException()
            };
        }
    }
}
