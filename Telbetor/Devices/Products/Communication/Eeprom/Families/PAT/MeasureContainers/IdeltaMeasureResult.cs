/*
 * Immutable pair of a measured Idelta value and its limit. The parameterless constructor sets both
 * to NaN, so an absent result can be told apart from a measured zero.
 */
using System;

namespace Telbetor.Devices.Products.Communication.Eeprom.Families.PAT.MeasureContainers
{
    public class IdeltaMeasureResult
    {
        public IdeltaMeasureResult()
        {
            this.Idelta = Double.NaN;
            this.Limit = Double.NaN;
        }

        public IdeltaMeasureResult(double idelta, double limit)
        {
            this.Idelta = idelta;
            this.Limit = limit;
        }

        public double Limit { get; private set; }

        public double Idelta { get; private set; }
    }
}
