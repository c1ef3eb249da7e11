/*
 * Holds the L–N and N–PE voltages measured before a test. They are NaN until a measurement
 * supplies them.
 */
namespace Telbetor.Devices.Products.Communication.Eeprom.Families.PAT.MeasureContainers
{
    /// <summary>
    /// Reprezentuje napięcie przedpomiarowe
    /// </summary>
    public class PreVoltageMeasureResult
    {
        public PreVoltageMeasureResult()
        {
            VoltageLN = double.NaN;
            VoltageNPe = double.NaN;
        }

        /// <summary>
        /// The arguments come in the order L–N, then N–PE.
        /// </summary>
        public PreVoltageMeasureResult(double voltageLN, double voltageNPe)
        {
            VoltageLN = voltageLN;
            VoltageNPe = voltageNPe;
        }

        public double VoltageLN
        {
            get;
            private set;
        }

        public double VoltageNPe
        {
            get;
            private set;
        }
    }
}
