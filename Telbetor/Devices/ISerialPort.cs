/*
 * Exposes a settable Telbetor SerialPort so it can be replaced from outside.
 */
using Telbetor.IO.SerialCommunication;

namespace Telbetor.Devices
{
    public interface ISerialPort
    {
        SerialPort SerialPort { get; set; }
    }

}
