/*
 * Carries one scaled oscilloscope trace and its sample count.
 */
using System.Collections.Generic;

namespace Telbetor.Devices.Specialized.Oscilloscope
{
    public class WaveFormMeasureResult
    {
        /// <summary>
        /// Derived from horizontal scale: 1/(10·Hscale) for waveforms, or 12.5/(100·Hscale) as FFT
        /// bin spacing (Hscale 0.1 gives 1.25).
        /// </summary>
        public double Frequency { get; set; }
        public List<double> AmplitudePeriod { get; set; }
        public int Count { get; set; }
        public List<double> XValues { get; set; }
    }
}
