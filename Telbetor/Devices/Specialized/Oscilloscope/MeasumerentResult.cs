/*
 * Carries a set of waveform measurements as plain doubles, one settable property each, with no
 * computation of its own.
 */
namespace Telbetor.Devices.Specialized.Oscilloscope
{
    public class MeasumerentResult
    {
        public double Max { get; set; }
        public double Min { get; set; }
        public double Vpp { get; set; }
        public double Top { get; set; }
        public double Base { get; set; }
        public double Amp { get; set; }
        public double Avg { get; set; }
        public double Rms { get; set; }
        /// <summary>
        /// Frequency and Period are stored independently; nothing here keeps one the reciprocal of
        /// the other.
        /// </summary>
        public double Frequency { get; set; }
        public double Period { get; set; }
        public double RiseTime { get; set; }
        public double FallTime { get; set; }
    }
}
