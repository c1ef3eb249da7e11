/*
 * Tests the LKN-2500 controller against a simulated Lkn2500Meter that the Lkn2500 helper sets up
 * with identity "LKN-2500 1.07" and serial LN0042. The tests cover identification, gain and
 * generator settings with one refused inductive setup, a current reading, and coefficients loaded,
 * written back and stored with the serial number's CRC.
 */
using Stubs.Devices.FamiliesB;
using Telbetor.Devices.Communication.Exceptions;
using Telbetor.Devices.Products.Communication.Eeprom.Families.LKN2500;
using Telbetor.Devices.Products.Communication.Eeprom.Families.LKN2500.Enums;
using Telbetor.Devices.Products.Major.Others.LKN2500;
using Xunit;

namespace Telbetor.Tests.FamiliesB
{
    public class Lkn2500Tests
    {
        /// <summary>
        /// The bench is returned rather than disposed here, so each caller owns it through its
        /// using declaration.
        /// </summary>
        private static Bench<Lkn2500Meter> Lkn2500(out LKN2500 lkn)
        {
            var bench = new Bench<Lkn2500Meter>(new Lkn2500Meter("LKN-2500 1.07") { SerialNumber = "LN0042" });
            lkn = bench.Join(new LKN2500(), new LKN2500SerialController());
            return bench;
        }

        [Fact]
        public void TheLkn2500IsIdentifiedAndItsControllerTested()
        {
            using var bench = Lkn2500(out var lkn);

            var test = lkn.TestOpenedController();
            var found = lkn.ObtainDeviceDiscoveryParameters();

            Assert.True(test.TestResult, test.TestMessage);
            Assert.Equal(("LKN-2500", "LN0042", "1.07"), (found.DeviceName, found.SerialNumber, found.SoftwareVersion));
        }

        /// <summary>
        /// The generator is set up and measured through; the inductive mode takes only the special
        /// signal at the highest power and anything else is refused before it reaches the meter.
        /// </summary>
        [Fact]
        public void TheLkn2500SetsItsGeneratorAndMeasures()
        {
            using var bench = Lkn2500(out var lkn);
            bench.Meter.Results[(int)GetResultEnum.Current] = 0.125f;
            // Calls go through the ILKN2500 interface view of the product.
            ILKN2500 receiver = lkn;

            receiver.SetCurrentMeasurementGain(CurrentGainEnum.x100);
            receiver.SetGenerator(GeneratorModeEnum.ModeGalvanic, GeneratorSignalEnum.SignalSinus8kHz, GeneratorPowerEnum.PowerLevel3);
            receiver.SwitchGenerator(TransmittingEnum.ON);
            var current = receiver.GetMeasurementResult(GetResultEnum.Current);
            Assert.Throws<CommandRefusedException>(() =>
                receiver.SetGenerator(GeneratorModeEnum.ModeInductive, GeneratorSignalEnum.SignalSinus8kHz, GeneratorPowerEnum.PowerLevel3));

            // The stub keeps the five setting bytes sent for gain, generator and switching. The
            // refused inductive setup must not have altered them.
            Assert.Equal(((byte)2, (byte)1, (byte)2, (byte)23, (byte)1), bench.Meter.Settings);
            Assert.Equal(0.125, current);
        }

        /// <summary>
        /// The coefficient pairs are loaded by their names, written back, and stored for good with
        /// the CRC of serial number and coefficients, which the meter checks.
        /// </summary>
        [Fact]
        public void TheLkn2500CoefficientsAreLoadedAndStoredWithTheirCrc()
        {
            using var bench = Lkn2500(out var lkn);
            var meter = bench.Meter;
            // The 22 floats 1.00, 1.01 … 1.21 are laid out every four bytes. So
            // COEFF_I_MEAS_8_KHZ_x10_A must read entry 2 (1.02) and COEFF_U_100_300_B entry 21
            // (1.21).
            for (var i = 0; i < 22; i++)
            {
                BitConverter.GetBytes(1f + i / 100f).CopyTo(meter.Coefficients, 4 * i);
            }
            ILKN2500 receiver = lkn;

            receiver.LoadCoefficientsFromMemory();
            var x10 = (lkn.Realizer.GetMemoryValue("COEFF_I_MEAS_8_KHZ_x10_A"), lkn.Realizer.GetMemoryValue("COEFF_U_100_300_B"));
            receiver.UpdateMemory();
            lkn.SetSerialNumber("LN4711");
            lkn.UpdateCrc(out _);

            Assert.Equal((1.02f, 1.21f), x10);
            Assert.Equal("LN4711", lkn.GetSerialNumber());
            // After UpdateMemory and UpdateCrc, the meter's stored copy must equal its
            // coefficients.
            Assert.Equal(meter.Coefficients, meter.Stored);
        }
    }
}
