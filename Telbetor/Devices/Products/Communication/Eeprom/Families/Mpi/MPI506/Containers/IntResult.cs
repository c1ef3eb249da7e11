/*
 * Holds impedance readings as resistance, reactance and deviation triples, which IntMeasureResults
 * groups into separate HF and LF collections.
 */
using System.Collections.ObjectModel;

namespace Telbetor.Devices.Products.Communication.Eeprom.Families.Mpi.MPI506.Containers
{
    public class IntMeasureResults
    {
        /// <summary>
        /// Both collections start empty and have private setters, so callers fill them with Add
        /// rather than replacing them.
        /// </summary>
        public IntMeasureResults()
        {
            HF = new Collection<IntResult>();
            LF = new Collection<IntResult>();
        }

        public Collection<IntResult> HF { get; private set; }
        public Collection<IntResult> LF { get; private set; }
    }

    public class IntResult
    {
        public IntResult(float resistance, float reactance, float deviation)
        {
            Resistance = resistance;
            Reactance = reactance;
            Deviation = deviation;
        }

        public float Resistance { get; private set; }
        public float Reactance { get; private set; }
        public float Deviation { get; private set; }
    }
}
