using Stubs.Devices.FamiliesB;
using Telbetor.Devices;
using Telbetor.Devices.Measurements;
using Telbetor.Devices.Products.Communication.Eeprom.Families.PVM1020.Enum;
using Telbetor.Devices.Products.Communication.Eeprom.Families.PVM1020.Enums;
using Telbetor.Devices.Products.Major.Others.PVM.PVM1020;
using Telbetor.Devices.Products.Major.Others.PVM.PVM1021;
using Xunit;

namespace Telbetor.Tests.FamiliesB
{
    public class Pvm1020Tests
    {
        /// <summary>
        /// The identification is padded with NULs to 18 characters, so "PVM-1020 1.04" (13
        /// characters) gets 5 NULs. Discovery takes the first 8 characters as the device name and
        /// "1.04" as the software version.
        /// </summary>
        private static Pvm1020Meter Meter(string identification) => new Pvm1020Meter(identification.PadRight(18, '\0'));

        /// <summary>
        /// The last row joins a PVM1021 controller to a meter that identifies as a PVM-1020.
        /// Discovery still reads it, but the opened-controller test must fail.
        /// </summary>
        [Theory]
        [InlineData("PVM1020", "PVM-1020 1.04", true)]
        [InlineData("PVM1021", "PVM-1021 1.04", true)]
        [InlineData("PVM1021", "PVM-1020 1.04", false)]
        public void EachPvmIsIdentifiedAndTakesOnlyItsOwnMeter(string model, string identification, bool accepted)
        {
            using var bench = new Bench<Pvm1020Meter>(Meter(identification));
            // The serial number is seeded at memory offset 120, and discovery must return it as
            // "PV0815".
            bench.Meter.Put(120, System.Text.Encoding.ASCII.GetBytes("PV0815"));
            // Both products are typed as IDiscoverableDeviceController so that every row shares
            // the same discovery call and assertions.
            IDiscoverableDeviceController pvm = model == "PVM1020"
                ? bench.Join(new PVM1020(), new PVM1020SerialController())
                : bench.Join(new PVM1021(), new PVM1021SerialController());

            var found = pvm.ObtainDeviceDiscoveryParameters();

            // The accept or reject decision is the TestResult of the opened controller, reached
            // through IControllerTestability.
            Assert.Equal(accepted, ((IControllerTestability)pvm).TestOpenedController().TestResult);
            // Discovery parameters are checked on every row, including the rejected one: for
            // "PVM-1021 1.04" the expected name is "PVM-1021".
            Assert.Equal((identification.Substring(0, 8), "PV0815", "1.04"), (found.DeviceName, found.SerialNumber, found.SoftwareVersion));
        }

        /// <summary>
        /// Opened with the operator's interface, the controller runs its search as background work
        /// of the operator's; a line that cannot be opened is reported to the operator.
        /// </summary>
        [Fact]
        public void ThePvm1020IsSearchedAsTheOperatorsBackgroundWork()
        {
            var person = new Operator();
            using var bench = new Bench<Pvm1020Meter>(Meter("PVM-1020 1.04"));
            // Passing the operator makes the join open the controller with the operator's
            // interface, which is where background work and messages are recorded.
            var pvm = bench.Join(new PVM1020(), new PVM1020SerialController(), person);
            // A second PVM1020 is set to a port name other than the bench's line, and the test
            // expects it not to open.
            var lost = new PVM1020 { Controller = new PVM1020SerialController() };
            lost.Realizer.ControllerSettings.PortName = "/tmp/ttyFamiliesBNone";

            var found = pvm.ObtainDeviceDiscoveryParametersInBackground();
            var opened = lost.Controller.OpenAccess(person);

            // One discovery in the background must leave exactly one item of work on the operator.
            Assert.Equal(("PVM-1020", 1), (found.DeviceName, person.Work.Count));
            Assert.False(opened);
            // The failed open must produce exactly one message, and that message names the
            // product.
            Assert.Contains("PVM1020", person.Messages.Single());
        }

        [Fact]
        public void ThePvm1020MeasuresOnItsChannelsAndReportsCountersAndDamage()
        {
            using var bench = new Bench<Pvm1020Meter>(Meter("PVM-1020 1.04"));
            var meter = bench.Meter;
            // The test expects this raw damage value to come back as DAMEGE_DURING_OVERRANGE on
            // the first read.
            meter.IgbtDamage = 2;
            // Each range reading is an (average, RMS) pair. The unscaled measurement returns the
            // first value, and the scaled one returns both.
            meter.Readings[(byte)Ranges.VOLTMETER_300V] = (230.5f, 231f);
            // With A_BAT 0.0025 and B_BAT 0, the battery reading of 2400 must give the supply of
            // 6.0 asserted below (2400 × 0.0025 + 0).
            meter.Readings[(byte)Ranges.BATTERY] = (2400f, 0f);
            // Counter slots 0 and 9 must come back named NumberOfPowersUp and
            // NumberOfLoRaConnection, with their values as strings.
            meter.Counters[0] = 17;
            meter.Counters[9] = 3;
            meter.Put((int)Coefficients.A_BAT, meter.Bytes(0.0025f));
            meter.Put((int)Coefficients.B_BAT, meter.Bytes(0f));
            var pvm = bench.Join(new PVM1020(), new PVM1020SerialController());

            pvm.SetChannel(Channel.UISO_100V);
            var raw = pvm.MeasureNoScale(Ranges.VOLTMETER_300V);
            var scaled = pvm.Realizer.MeasureScaleAvgRms(Ranges.VOLTMETER_300V);
            var counters = pvm.ServiceCountersGet();
            var damage = pvm.Realizer.GetFatalErrors().eIGBTDamage;
            // Damage is read once before the clear and once after it, so the second read must be
            // NO_DAMAGE.
            pvm.ClearCriticalErrors();
            var supply = pvm.CheckSupply();
            pvm.ResetDiagnosticTimers();

            Assert.Equal((byte)Channel.UISO_100V, meter.Channel);
            Assert.Equal((230.5f, 230.5f, 231f), (raw, scaled.Avg, scaled.Rms));
            Assert.Equal(("NumberOfPowersUp", "17"), (counters[0].CounterName, counters[0].CounterValue));
            Assert.Equal(("NumberOfLoRaConnection", "3"), (counters[9].CounterName, counters[9].CounterValue));
            Assert.Equal((CriticalErrors.DAMEGE_DURING_OVERRANGE, CriticalErrors.NO_DAMAGE), (damage, pvm.Realizer.GetFatalErrors().eIGBTDamage));
            Assert.Equal((6.0, SupplyVoltageStateEnum.CorrectSupply), (Math.Round(supply.SupplyVoltage, 3), supply.SupplyVoltageState));
            Assert.Equal(1, meter.DiagnosticResets);
        }

        [Fact]
        public void ThePvm1020CalibrationAndSerialNumberAreWrittenWithTheirCrc()
        {
            using var bench = new Bench<Pvm1020Meter>(Meter("PVM-1020 1.04"));
            var pvm = bench.Join(new PVM1020(), new PVM1020SerialController());

            // A coefficient written by enum and one written by parameter name must land as singles
            // at offsets 64 and 84.
            pvm.Realizer.WriteCoefficient(Coefficients.A_RCONT, 1.004f);
            pvm.WriteDeviceParameterIntoMemory(0.5, "B_ISC", DeviceParameterValueType.Single);
            pvm.SetSerialNumber("PV4711");
            pvm.UpdateCrc(out var crcs);
            pvm.Realizer.ResetSettings();

            var meter = bench.Meter;
            Assert.Equal((1.004f, 0.5f), (meter.Single(64), meter.Single(84)));
            Assert.Equal("PV4711", pvm.GetSerialNumber());
            Assert.Equal((meter.MemoryCrc(0, 145), meter.MemoryCrc(0, 145)), (meter.Word(146), crcs.Single().Item2));
            Assert.Equal(1, meter.SettingsResets);
        }
    }
}
