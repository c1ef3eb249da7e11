// Stand-in for the 7715 hipot (withstanding voltage) tester on its serial line: text commands
// ended by LF; a command is confirmed with ACK (06h) LF, a query answered with its value and LF.
// "FL n" selects a memory, "ADD ACW,kV,hi mA,lo mA,ramp,unit,dwell,ramp down,Hz,arc,sense,connect"
// stores its step, "TEST" runs it on the device under test (whose leakage current the test sets),
// "RESET" aborts; *STB? then gives 1 pass, 2 fail (leakage outside hi/lo), 4 aborted.
using System.Globalization;
using System.Text;

namespace Stubs.Devices.Instruments
{
    public class HipotTester7715 : SerialDevice
    {
        private int m_Status;

        /// <summary> Leakage current of the device under test at the test voltage (mA). </summary>
        public double LeakageMilliamps { get; set; }

        /// <summary> The step stored with ADD in each memory. </summary>
        public Dictionary<int, string[]> Memories { get; } = new Dictionary<int, string[]>();

        public int Memory { get; private set; } = 1;

        protected override int Handle(byte[] received)
        {
            var end = Array.IndexOf(received, (byte)'\n');
            if (end < 0)
            {
                return 0;
            }
            var command = Encoding.ASCII.GetString(received, 0, end).Trim();
            string answer = "\u0006";
            if (command == "*IDN?")
            {
                answer = "AR,7715,1234567,1.0";
            }
            else if (command == "*STB?")
            {
                answer = m_Status.ToString(CultureInfo.InvariantCulture);
            }
            else if (command.StartsWith("FL "))
            {
                Memory = int.Parse(command.Substring(3), CultureInfo.InvariantCulture);
            }
            else if (command.StartsWith("ADD "))
            {
                Memories[Memory] = command.Substring(4).Split(',');
            }
            else if (command == "TEST")
            {
                var step = Memories[Memory];
                var hi = double.Parse(step[2], CultureInfo.InvariantCulture);
                var lo = double.Parse(step[3], CultureInfo.InvariantCulture);
                m_Status = LeakageMilliamps <= hi && LeakageMilliamps >= lo ? 1 : 2;
            }
            else if (command == "RESET")
            {
                m_Status = 4;
            }
            Send(Encoding.ASCII.GetBytes(answer + "\n"));
            return end + 1;
        }
    }
}
