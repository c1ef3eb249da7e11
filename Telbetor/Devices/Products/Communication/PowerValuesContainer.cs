/*
 * Holds RMS voltage and current with P, Q and S power values. All start as NaN, so readings that
 * are never set stay distinct from zero.
 */
namespace Telbetor.Devices.Products.Communication
{
    public class PowerValuesContainer
    {
        public PowerValuesContainer()
        {
            this.Irms = float.NaN;
            this.P = float.NaN;
            this.Q = float.NaN;
            this.S = float.NaN;
            this.Urms = float.NaN;
        }

        public float Urms { get; set; }

        public float Irms { get; set; }

        public float P { get; set; }

        public float Q { get; set; }

        public float S { get; set; }
    }
}
