// Stand-in for a loopback plug on a serial port (RxD wired to TxD): every byte the program sends
// comes back to it unchanged.
namespace Stubs.Devices.Core
{
    public sealed class LoopbackPlug : SerialDevice
    {
        protected override int Handle(byte[] received)
        {
            Send(received);
            return received.Length;
        }
    }
}
