/*
 * Holds FFT peak amplitudes, each the maximum over a fixed bin range, plus one peak's frequency.
 */
namespace Telbetor.Devices.Specialized.Oscilloscope
{
    public class HarmonicsRCDResult
    {
        public double OffsetAmplitude { get; set; }
        public double F50HzAmplitude { get; set; }
        public double NextBigAmplitude { get; set; }
        public double NextBigFrequency { get; set; }
    }
}
