/*
 * Pairs a trigger offset with its channel; both are set in the constructor and stay mutable.
 */
namespace Telbetor.Devices.Specialized.Oscilloscope
{
    public class TriggerParameters
    {
        public double Offset { get; set; }
        public Channels Channel { get; set; }

        public TriggerParameters(double offset, Channels channel)
        {
            Offset = offset;
            Channel = channel;
        }
    }
}
