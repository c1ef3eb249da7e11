// DeviceStandIns.exe <device> <port>: runs one device stand-in on a serial port until killed.
namespace Stubs.Devices
{
    internal static class Program
    {
        private static readonly Dictionary<string, Func<SerialDevice>> s_Devices = new Dictionary<string, Func<SerialDevice>>(StringComparer.OrdinalIgnoreCase)
        {
            ["micrs2"] = () => new MIC.Micrs2Meter(),
            ["evse01"] = () => new FamiliesA.Evse01Tester(),
            ["evse01uk"] = () => new FamiliesA.Evse01Calibrator(),
            ["irm1"] = () => new FamiliesA.Irm1Meter(),
            ["akutester1"] = () => new FamiliesA.AkuTester1(),
            ["mmr6500"] = () => new FamiliesA.MmrMeter("AFE100"),
            ["erp1"] = () => new FamiliesA.Erp1Meter(),
            ["mrp201"] = () => new FamiliesA.Mrp201Meter(),
            ["lora"] = () => new FamiliesA.LoRaModule { InRange = { new FamiliesA.Irm1Radio("L20071", -29, 12) } },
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
