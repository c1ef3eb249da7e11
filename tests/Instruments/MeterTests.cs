using Stubs.Devices.Instruments;
using Telbetor.Devices.Specialized.Ammeter;
using Telbetor.Devices.Specialized.Ammeter.Picoammeter;
using Telbetor.Devices.Specialized.Ohmmeter;
using Xunit;

namespace Telbetor.Tests.Instruments
{
    /// <summary> Picoammeter and reference ohmmeter readings. </summary>
    [Collection("Instruments")]
    public class MeterTests
    {
        [Fact]
        public void Keithley6485ReadsTheInputCurrentWithZeroCheckOff()
        {
            var ammeter = ScpiModels.Keithley6485(() => -1.2345E-9);
            var keithley = Bench.OnVisa<Keithley6485SerialController>(new AmmeterDevice(), ammeter.Respond);

            // The reading is compared to 15 decimal places because the current is only about a
            // nanoampere.
            Assert.Equal(-1.2345E-9, keithley.GetCurrentDC(), 15);
            Assert.Equal("ON", ammeter.Setting("RANG:AUTO"));
        }

        [Fact]
        public void Fluke8508AReadsResistanceAndItsDeviation()
        {
            var ohmmeter = ScpiModels.Fluke8508A(ohms: 99.99876, deviation: 1.5E-5);
            var fluke = Bench.OnVisa<Fluke8508ASerialController>(new OhmmeterDevice(), ohmmeter.Respond);

            var reading = fluke.GetResistance();

            Assert.Equal(99.99876, reading.MeasurementValue1, 9);
            Assert.Equal(1.5E-5, reading.MeasurementValue2, 12);
            Assert.Equal("4", ohmmeter.Setting("N"));
        }
    }
}
