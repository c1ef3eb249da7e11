using System.Globalization;
using System.Text;
using Telbetor.Devices.Communication;

namespace Telbetor.Devices.Specialized.RCDSimulator.ESWRcd
{
    /// <summary>
    /// Builds the ASCII frames of the RCD simulator, each ended with CR LF; the simulator echoes
    /// every frame it accepts. The time frame is 8 bytes ("T" and five digits), start and stop are
    /// 4 bytes.
    /// </summary>
    public class ESWRcdFrameBuilder : DeviceCommunicationFrameBuilder
    {
        internal byte[] CreateSetTimeFrame(ushort timeRCD)
        {
            return CreateCompleteFrame("T" + timeRCD.ToString("D5", CultureInfo.InvariantCulture));
        }

        internal byte[] CreateSetStartFrame()
        {
            return CreateCompleteFrame("S1");
        }

        internal byte[] CreateSetStopFrame()
        {
            return CreateCompleteFrame("S0");
        }

        private static byte[] CreateCompleteFrame(string command)
        {
            return Encoding.ASCII.GetBytes(command + "\r\n");
        }
    }
}
