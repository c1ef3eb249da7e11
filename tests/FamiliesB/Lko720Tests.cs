/*
 * Drives an LKO720 controller, through its serial controller, against the Lko720Meter stub on a
 * bench. The first test seeds the stub's memory, battery, statistics and RSSI, runs
 * identification, clock tuning and the amplifier and RSSI tests, and compares what comes back. The
 * second writes a serial number and checks the block checksum the controller stores.
 */
using System.Text;
using Stubs.Devices.FamiliesB;
using Telbetor.Devices;
using Telbetor.Devices.Products.Communication.Eeprom.Families.LKO720.Enums;
using Telbetor.Devices.Products.Major.Others.LKO720;
using Xunit;

namespace Telbetor.Tests.FamiliesB
{
    /// <summary>
    /// The LKO-720 shares the LKN-720 frames but answers its readings without a confirmation byte.
    /// </summary>
    public class Lko720Tests
    {
        [Fact]
        public void TheLko720IsIdentifiedTunesItsClockAndRunsItsTests()
        {
            using var bench = new Bench<Lko720Meter>(new Lko720Meter("LKO-720  2.01"));
            var meter = bench.Meter;
            // The stub holds "OL7002" and the controller reports "LO0720", because each two-byte
            // word comes back with its bytes swapped: "OL" to "LO", "70" to "07", "02" to "20".
            Encoding.ASCII.GetBytes("OL7002").CopyTo(meter.Memory, 0); // three words, MSB first
            meter.Battery = 3.7f;
            meter.Statistics = new[] { 2000, -1990, 3, 1414, 50 };
            meter.Rssi = (200, 180);
            var lko = bench.Join(new LKO720(), new LKO720SerialController());

            var test = lko.TestOpenedController();
            var found = lko.ObtainDeviceDiscoveryParameters();
            lko.SetClockTuningValue(0x0210);
            var clock = lko.GetClockFrequency();
            lko.SetAmplifierTest(AmplifierStageEnum.GAIN2, ChannelEnum.CHANNEL_Y, MuxEnum.CLAMPS_PROBE);
            lko.GetStatisticAmplifierTest(out var max, out var min, out var average, out var rms, out var frequency);
            lko.GetRssiTest(out var tx, out var rx);

            Assert.True(test.TestResult, test.TestMessage);
            Assert.Equal(("LKO-720", "LO0720", "2.01"), (found.DeviceName, found.SerialNumber, found.SoftwareVersion));
            // The frequency is the stub's answer after the tuning write. The battery must equal
            // the 3.7f set above exactly, because it is compared without a tolerance.
            Assert.Equal((5500528u, 3.7f), (clock, lko.GetBatteryVoltage()));
            Assert.Equal(((byte)2, (byte)2, (byte)3), meter.Amplifier);
            Assert.Equal((2000, -1990, 3, 1414, 50), (max, min, average, rms, frequency));
            Assert.Equal(((byte)200, (byte)180), (tx, rx));
        }

        /// <summary>
        /// Its memory keeps words most significant byte first, the checksum of block 0..0x79 too.
        /// </summary>
        [Fact]
        public void TheLko720SerialNumberIsWrittenWithTheCrcOfItsBlock()
        {
            using var bench = new Bench<Lko720Meter>(new Lko720Meter("LKO-720  2.01"));
            var lko = bench.Join(new LKO720(), new LKO720SerialController());

            lko.SetSerialNumber("LO4711");
            lko.UpdateCrc(out var crcs);

            var memory = bench.Meter.Memory;
            Assert.Equal("LO4711", lko.GetSerialNumber());
            // The checksum is read high byte first from 0x7A and 0x7B, in the same word order as
            // the rest of this memory. It must equal a CRC-16 over the 0x7A bytes before it.
            Assert.Equal(Stubs.Devices.Devices.Crc16.Compute(memory, 0, 0x7A), memory[0x7A] << 8 | memory[0x7B]);
            Assert.Equal(memory[0x7A] << 8 | memory[0x7B], crcs.Single().Item2);
        }
    }
}
