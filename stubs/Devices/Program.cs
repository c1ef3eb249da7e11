// DeviceStandIns.exe <device> <port>: runs one device stand-in on a serial port until killed.
namespace Stubs.Devices
{
    internal static class Program
    {
        private static readonly Dictionary<string, Func<SerialDevice>> s_Devices = new Dictionary<string, Func<SerialDevice>>(StringComparer.OrdinalIgnoreCase)
        {
        };

        private static int Main(string[] args)
        {
            if (args.Length != 2 || !s_Devices.TryGetValue(args[0], out var create))
            {
                Console.Error.WriteLine("usage: DeviceStandIns <" + string.Join("|", s_Devices.Keys) + "> <port>");
                return 2;
            }
            using (create().Start(args[1]))
            {
                Thread.Sleep(Timeout.Infinite);
            }
            return 0;
        }
    }
}
