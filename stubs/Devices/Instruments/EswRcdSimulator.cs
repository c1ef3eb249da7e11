// Stand-in for the ESW RCD simulator on its serial line: text commands ended by CR LF, each echoed
// back whole as the confirmation. "Tnnnnn" sets the trip time (ms), "S1" starts and "S0" stops the
// simulated residual current device.
using System.Text;

namespace Stubs.Devices.Instruments
{
    public class EswRcdSimulator : SerialDevice
    {
        public int TripTimeMs { get; private set; }

        public bool Running { get; private set; }

        protected override int Handle(byte[] received)
        {
            var end = Array.IndexOf(received, (byte)'\n');
            if (end < 0)
            {
                return 0;
            }
            var command = Encoding.ASCII.GetString(received, 0, end).TrimEnd('\r');
            if (command.StartsWith("T") && int.TryParse(command.Substring(1), out var ms))
            {
                TripTimeMs = ms;
            }
            else if (command == "S1" || command == "S0")
            {
                Running = command == "S1";
            }
            else
            {
                return end + 1;
            }
            Send(received.Take(end + 1).ToArray());
            return end + 1;
        }
    }
}
