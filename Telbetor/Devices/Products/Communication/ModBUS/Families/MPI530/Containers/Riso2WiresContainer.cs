/*
 * Holds a two-wire Riso LN value, a list of LN values, an error value, and the Uiso measured
 * during the run.
 */
using System.Collections.Generic;

namespace Telbetor.Devices.Products.Communication.ModBUS.Families.MPI530.Containers
{
    public class Riso2WiresContainer
    {
        public Riso2WiresContainer()
        {
            // MeasureErrorOccured starts true, so the result counts as failed until it is set
            // false; Riso2WireLNValues stays null until assigned.
            MeasureErrorOccured = true;
            Riso2WireLNValue = 0;
            UisoDuringMeasure = 0;
        }

        public bool MeasureErrorOccured { get; set; }

        public double Riso2WireLNValue { get; set; }

        public double RisoErrorValue { get; set; }

        public List<double> Riso2WireLNValues { get; set; }

        public double UisoDuringMeasure { get; set; }
    }
} 
