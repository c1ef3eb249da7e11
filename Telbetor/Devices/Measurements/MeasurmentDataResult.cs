/*
 * Holds a list of measurement pairs that starts empty; the list reference cannot be replaced from
 * outside, but items can still be added and removed.
 */
using System.Collections.Generic;

namespace Telbetor.Devices.Measurements
{
    public class MeasurmentDataResult
    {
        public MeasurmentDataResult()
        {
            MeasurmentDataValue = new List<MeasurmentPair>();
        }

        public List<MeasurmentPair> MeasurmentDataValue { get; private set; }
    }
}
