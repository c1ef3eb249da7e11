/*
 * Tests the LKD2500 controller against a simulated Lkd2500Meter. It covers identification inside a
 * service session the controller closes again, self-tests, battery readings, text orders that get
 * no answer, coefficients and serial number in memory, and parsing a coefficient line for one
 * working mode.
 */
using Stubs.Devices.FamiliesB;
using Telbetor.Devices;
using Telbetor.Devices.Products.Communication;
using Telbetor.Devices.Products.Communication.Eeprom.Families.LKD2500;
using Telbetor.Devices.Products.Communication.Eeprom.Families.LKD2500.Enums;
using Telbetor.Devices.Products.Major.Others.LKD2500;
using Xunit;

namespace Telbetor.Tests.FamiliesB
{
    public class Lkd2500Tests
    {
        [Fact]
        public void TheLkd2500IsIdentifiedInAServiceSessionItClosesAgain()
        {
            using var bench = new Bench<Lkd2500Meter>(new Lkd2500Meter { SerialNumber = "LD0042" });
            var lkd = bench.Join(new LKD2500(), new LKD2500SerialController());

            var test = lkd.TestOpenedController();
            var found = lkd.ObtainDeviceDiscoveryParameters();

            Assert.True(test.TestResult, test.TestMessage);
            Assert.Equal(("LKD2500", "LD0042"), (found.DeviceName, found.SerialNumber));
            // Session false after discovery shows the session opened for identification was closed
            // again.
            Assert.False(bench.Meter.Session);
        }

        [Fact]
        public void TheLkd2500RunsItsSelfTestsReportsItsBatteryAndTakesItsSettings()
        {
            using var bench = new Bench<Lkd2500Meter>(new Lkd2500Meter());
            var meter = bench.Meter;
            meter.Tests[(ushort)TestEnum.BatteryManager] = true;
            meter.Battery[(ushort)BatmanInfoEnum.Voltage] = 7420;
            meter.Battery[(ushort)BatmanInfoEnum.StateOfCharge] = 87;
            var lkd = bench.Join(new LKD2500(), new LKD2500SerialController());

            Assert.True(lkd.Realizer.TestDevice(TestEnum.BatteryManager));
            // Only the battery manager test was set true, so the temperature sensor test must
            // fail.
            Assert.False(lkd.Realizer.TestDevice(TestEnum.TemperatureSensor));
            Assert.Equal((7420, 87), (lkd.Realizer.GetBatmanStatus(BatmanInfoEnum.Voltage, false), lkd.Realizer.GetBatmanStatus(BatmanInfoEnum.StateOfCharge, true)));
            lkd.Realizer.SetAverageLevel(AverageLevelEnum.A2);
            // The order gets no reply, so the test spins for up to two seconds until the meter has
            // logged it.
            Assert.True(SpinWait.SpinUntil(() => meter.TextOrders.Count == 1, 2000)); // no answer comes
            lkd.Realizer.SetDacModeAndPower(DacOperatingModeEnum.Mode32kHz, 42);
            Assert.True(SpinWait.SpinUntil(() => meter.TextOrders.Count == 2, 2000));
            // A power of 100 is rejected before anything is sent, which is why only two orders, A2
            // and D242, are logged.
            Assert.Throws<ArgumentOutOfRangeException>(() => lkd.Realizer.SetDacModeAndPower(DacOperatingModeEnum.Mode32kHz, 100));
            Assert.Equal(new[] { "A2", "D242" }, meter.TextOrders);
        }

        [Fact]
        public void TheLkd2500CoefficientsAndSerialNumberAreStored()
        {
            using var bench = new Bench<Lkd2500Meter>(new Lkd2500Meter());
            var lkd = bench.Join(new LKD2500(), new LKD2500SerialController());

            lkd.WriteDeviceParameterIntoMemory(1.25, "COEF_GAIN_8K_Y2", DeviceParameterValueType.Single);
            lkd.Realizer.LoadCoefficients();
            ((ISerialNumber)lkd).SetSerialNumber("LD4711");

            // The 1.25 written under COEF_GAIN_8K_Y2 is stored as a four-byte float in coefficient
            // entry 0x14, and LoadCoefficients reads the same value back by name.
            Assert.Equal(1.25f, BitConverter.ToSingle(bench.Meter.Coefficients[0x14], 0));
            Assert.Equal(1.25f, lkd.Realizer.GetMemoryValue("COEF_GAIN_8K_Y2"));
            // Writing the serial number must also leave the service session closed.
            Assert.Equal(("LD4711", false), (((ISerialNumber)lkd).GetSerialNumber(), bench.Meter.Session));
        }

        [Fact]
        public void ACoefficientLineOfTheWorkingModeIsParsed()
        {
            // Worked example: after "C1," come 1.5 to 19.5. Gain takes the first nine, 1.5 to 9.5,
            // Degree takes 11.5 to 19.5, and 10.5 lands in neither.
            var coefficients = new LKA2500Coefficients("C1," + string.Join(",", Enumerable.Range(1, 19).Select(x => x + ".5")), WorkingModeEnum.Mode32kHz);

            Assert.Equal(Enumerable.Range(1, 9).Select(x => x + 0.5), coefficients.Gain);
            Assert.Equal(Enumerable.Range(11, 9).Select(x => x + 0.5), coefficients.Degree);
        }
    }
}
