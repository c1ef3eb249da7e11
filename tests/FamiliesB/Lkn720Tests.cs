/*
 * Tests the LKN-720 controller against an Lkn720Meter stub built with its identification text. The
 * Lkn720 helper creates the bench, joins the controller and hands the bench to the caller's using.
 * The tests cover identification with the serial number taken from stub memory, measurements with
 * the current-source calibration sequence, and calibration memory written with its CRC.
 */
using System.Text;
using Stubs.Devices.FamiliesB;
using Telbetor.Devices;
using Telbetor.Devices.Products.Communication.Eeprom.Families.LKN2500;
using Telbetor.Devices.Products.Communication.Eeprom.Families.LKN720.Enums;
using Telbetor.Devices.Products.Major.Others.LKN720;
using Xunit;

namespace Telbetor.Tests.FamiliesB
{
    public class Lkn720Tests
    {
        /// <summary>
        /// The caller owns the returned bench and must dispose it; the controller comes back
        /// through the out parameter.
        /// </summary>
        private static Bench<Lkn720Meter> Lkn720(out LKN720 lkn)
        {
            var bench = new Bench<Lkn720Meter>(new Lkn720Meter("LKN-720  1.05"));
            lkn = bench.Join(new LKN720(), new LKN720SerialController());
            return bench;
        }

        [Fact]
        public void TheLkn720IsIdentifiedAndItsControllerTested()
        {
            using var bench = Lkn720(out var lkn);
            // Offset 258 is 0x102, the start of the calibration block, where the serial number is
            // read from.
            Encoding.ASCII.GetBytes("LK0720").CopyTo(bench.Meter.Memory, 258);

            var test = lkn.TestOpenedController();
            var found = lkn.ObtainDeviceDiscoveryParameters();

            Assert.True(test.TestResult, test.TestMessage);
            Assert.Equal(("LKN-720", "LK0720", "1.05"), (found.DeviceName, found.SerialNumber, found.SoftwareVersion));
        }

        [Fact]
        public void TheLkn720MeasuresAndRunsItsCurrentSourceCalibration()
        {
            using var bench = Lkn720(out var lkn);
            var meter = bench.Meter;
            meter.Adc[(byte)ChannelAdcEnum.ADC_V_MAINS] = 230.2f;
            meter.Adc[(byte)ChannelAdcEnum.ADC_V_BAT] = 2050f;
            meter.Currents[(byte)LevelEnum.LEVEL_3] = 0.0105f;

            lkn.EnterCalibration();
            // Starting the sequence sets the stub's Calibration to 0x0321. It is captured before
            // the stop clears it to null.
            lkn.StartCurrentSourceCalibrationUISequence(0x0321);
            var running = meter.Calibration;
            var current = lkn.EnterIntoCurrentMeasurmentMode(LevelEnum.LEVEL_3);
            lkn.StopCurrentSourceCalibrationSequence();
            // Both voltage readings are called through IVoltageCalibration.
            var voltage = ((IVoltageCalibration)lkn).GetVoltageMeasurement();
            var battery = ((IVoltageCalibration)lkn).GetBatteryVoltageBit();

            Assert.True(meter.CalibrationMode);
            Assert.Equal(((ushort?)0x0321, (ushort?)null), (running, meter.Calibration));
            // The expected values are the ones placed in Adc and Currents above, returned
            // unscaled.
            Assert.Equal((0.0105f, 230.2f, 2050f), (current, voltage, battery));
        }

        /// <summary>
        /// The checksum of the calibration block (0x102..0x12F) is kept in front of it, at 0x100.
        /// </summary>
        [Fact]
        public void TheLkn720CalibrationIsWrittenWithItsCrcInFront()
        {
            using var bench = Lkn720(out var lkn);

            // This coefficient is expected in stub memory at 0x11C as a single.
            lkn.WriteDeviceParameterIntoMemory(1.5, "COEFF_IS_0_B", DeviceParameterValueType.Single);
            lkn.SetSerialNumber("LK4711");
            // The CRC is updated after all writes, so it covers the coefficient and the serial
            // number.
            lkn.UpdateCrc(out var crcs);

            var memory = bench.Meter.Memory;
            Assert.Equal((1.5f, "LK4711"), (BitConverter.ToSingle(memory, 0x11C), lkn.GetSerialNumber()));
            // 0x2E bytes from 0x102 end at 0x12F, since 0x102 + 0x2E = 0x130.
            Assert.Equal(Stubs.Devices.Devices.Crc16.Compute(memory, 0x102, 0x2E), BitConverter.ToUInt16(memory, 0x100));
            Assert.Equal(BitConverter.ToUInt16(memory, 0x100), crcs.Single().Item2);
        }
    }
}
