/*
 * Pairs an RMS and an average value. The parameterless constructor sets both to NaN, so an unset
 * pair reads as NaN rather than zero.
 */
namespace Telbetor.Devices.Products.Communication
{
    public class RmsAvgResult
    {
        public RmsAvgResult()
        {
            this.Rms = float.NaN;
            this.Avg = float.NaN;
        }

        public RmsAvgResult(float rms, float avg)
        {
            this.Rms = rms;
            this.Avg = avg;
        }

        public float Rms { get; set; }

        public float Avg { get; set; }
    }
}
