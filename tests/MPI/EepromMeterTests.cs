using Stubs.Devices.MPI;
using Telbetor.Devices;
using Telbetor.Devices.Products.Communication.Eeprom.Families.MPI502.Enum;
using Telbetor.Devices.Products.Major.MPI.MPI502.MPI502;
using Xunit;

namespace Telbetor.Tests.MPI
{
    /// <summary> The MPI-502, the meter of the Eeprom protocol. </summary>
    [Collection("MPI")]
    public class EepromMeterTests
    {
        [Fact]
        public void TheMeterMeasuresThePreVoltageAndTellsItsCounters()
        {
            var standIn = new Mpi502Meter("MPI-502 1.05.012");
            using (var line = new Bench<Mpi502Meter>(standIn))
            {
                var meter = line.JoinApplied(new MPI502());

                var voltage = meter.MeasurePreVoltage(PreVoltageChannel.PreAC500LPE);
                var counters = meter.ReadResetCounters(false);

                var channel = (byte)PreVoltageChannel.PreAC500LPE;
                Assert.Equal(new[] { standIn.PreVoltage(channel), standIn.PreVoltage(channel) / 2 }, new[] { voltage.Rms, voltage.Avg });
                Assert.Equal(standIn.Counters.Select(x => (int)x), new int[] { counters.PowerUpCounter, counters.MainLoopCounter, counters.RcdLoopCounter, counters.RcdCounter, counters.RContCounter, counters.MaximumStackCounter, counters.CurrSrcErr });
            }
        }

        /// <summary>
        /// Coefficients written by name land big-endian at their addresses, UpdateCrc puts the CRC
        /// of the calibration block after it so the meter accepts the block, and the supply check
        /// then reads the battery through them.
        /// </summary>
        [Fact]
        public void CalibrationWrittenWithItsCrcIsAcceptedAndUsed()
        {
            var standIn = new Mpi502Meter("MPI-502 1.05.012") { BatteryBits = 500 };
            using (var line = new Bench<Mpi502Meter>(standIn))
            {
                var meter = line.JoinApplied(new MPI502());

                meter.WriteDeviceParameterIntoMemory(0.01, "COEF_BATTERY_A", DeviceParameterValueType.Single);
                meter.WriteDeviceParameterIntoMemory(0.1, "COEF_BATTERY_B", DeviceParameterValueType.Single);
                meter.SetSerialNumber("B54321");
                meter.UpdateCrc(out var crcs);

                Assert.True(standIn.CalibrationCrcValid);
                // The CRC is expected big-endian in bytes 0x3FE and 0x3FF, and UpdateCrc must
                // report exactly one block, carrying that same value.
                Assert.Equal(standIn.Memory[0x3FE] << 8 | standIn.Memory[0x3FF], Assert.Single(crcs).Item2);
                // 0.01 as an IEEE-754 single is 0x3C23D70A, so these bytes show COEF_BATTERY_A
                // stored high byte first at 0x380.
                Assert.Equal(new byte[] { 0x3C, 0x23, 0xD7, 0x0A }, standIn.Memory.Skip(0x380).Take(4));
                Assert.Equal(0.1f, (float)meter.ReadDeviceParameterFromMemory("COEF_BATTERY_B", DeviceParameterValueType.Single));
                Assert.Equal("B54321", meter.GetSerialNumber());
                // With BatteryBits 500, A 0.01 and B 0.1, the supply is 500 × 0.01 + 0.1 = 5.1 V,
                // compared to five decimal places.
                Assert.Equal(5.1, meter.CheckSupply().SupplyVoltage, 5);
            }
        }
    }
}
