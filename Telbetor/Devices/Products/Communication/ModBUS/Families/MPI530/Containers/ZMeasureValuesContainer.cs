/*
 * Holds IkA, ROhm, XLOhm and ZOhm, each set to zero, plus a UInt16 ErrorCode that the constructor
 * leaves at its default of zero.
 */
using System;

namespace Telbetor.Devices.Products.Communication.ModBUS.Families.MPI530.Containers
{
    public class ZMeasureValuesContainer
    {
        public ZMeasureValuesContainer()
        {
            IkA = 0;
            ZOhm = 0;
            ROhm = 0;
            XLOhm = 0;
        }

        public double IkA { get; set; }

        public double ROhm { get; set; }

        public double XLOhm { get; set; }

        public double ZOhm { get; set; }

        public UInt16 ErrorCode { get; set; }
    }
} 
