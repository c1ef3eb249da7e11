/*
 * Holds the voltage, up-voltage and resistance from a loop measurement. Each starts as NaN, so an
 * unfilled value differs from zero.
 */
namespace Telbetor.Devices.Products.Communication
{
    public class LoopVoltageMeasurementResult
    {
        internal LoopVoltageMeasurementResult()
        {
            this.Voltage = float.NaN;
            this.UpVoltage = float.NaN;
            this.Resistance = float.NaN;
        }

        public float Voltage { get; set; }

        public float Resistance { get; set; }

        public float UpVoltage { get; set; }
    }
}
