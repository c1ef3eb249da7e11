/*
 * Returns NaN when the dictionary is null or lacks the id, so callers test with double.IsNaN
 * instead of handling a missing key.
 */
using System.Collections.Generic;

namespace Telbetor.Devices.ElvaLix.Containers
{
    public static class IdValueEnumExtensions
    {
        public static double GetDoubleValue(this Dictionary<IdValueEnum, double> ValuesDouble, IdValueEnum id)
        {
            if (ValuesDouble == null
               || !ValuesDouble.TryGetValue(id, out double result))
            {
                return double.NaN;
            }

            return result;
        }
    }
}
