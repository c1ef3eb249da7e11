using Stubs.Devices.MPI;
using Telbetor.Devices;
using Telbetor.Devices.Products.Communication.ModBUS.Families.MPI530;
using Telbetor.Devices.Products.Communication.ModBUS.Families.MPI530.Enums;
using Telbetor.Devices.Products.Communication.ModBUS.Families.MPI530.Interfaces;
using Telbetor.Devices.Products.Communication.ModBUS.Interfaces;
using Telbetor.Devices.Products.Major.MPI.MPI530;
using Telbetor.Devices.Products.Major.MPI.MPI535;
using Telbetor.Devices.Products.Major.MPI.MPI536;
using Telbetor.Devices.Products.Major.MPI.MPI540;
using Xunit;

namespace Telbetor.Tests.MPI
{
    /// <summary> The MPI-530 and MPI-535, meters of the Modbus protocol. </summary>
    [Collection("MPI")]
    public class ModbusMeterTests
    {
        /// <summary>
        /// The knob is the status, the battery measurement runs as an order that the meter
        /// finishes (progress 100) before its results are read, the serial number is written.
        /// </summary>
        [Fact]
        public void TheMeterTellsItsKnobAndBatteryAndTakesItsSerialNumber()
        {
            var standIn = new ModbusMeter(254, "MPI-530 1.05.012", 0) { Knob = (byte)KnobPosition.Zlpe, BatteryVolts = 5.25 };
            using (var line = new Bench<ModbusMeter>(standIn))
            {
                var meter = line.JoinApplied(new MPI530());

                Assert.Equal(KnobPosition.Zlpe, meter.GetKnobPosition());
                meter.PrepareLowBatMeasure();
                var battery = meter.GetLowBatMeasure();
                var supply = meter.CheckSupply();
                meter.SetSerialNumber("B54321");

                Assert.Equal(new[] { 525, 5.25, 2 }, new[] { battery.BatteryVoltageBit, battery.BatteryVoltage, battery.BatteryState });
                Assert.Equal(5.25, supply.SupplyVoltage);
                Assert.Equal("B54321", standIn.SerialNumber);
            }
        }

        /// <summary>
        /// A calibration slot is written through the coefficient registers and the store order,
        /// read back by name with the load order; the all-calibrated flag follows the slots.
        /// </summary>
        [Fact]
        public void CalibrationSlotsAreStoredAndLoadedByName()
        {
            var standIn = new ModbusMeter(100, "MPI-535 1.05.012", 2);
            using (var line = new Bench<ModbusMeter>(standIn))
            {
                var meter = line.JoinApplied(new MPI535());
                var memory = (IModBusCoefficientMemoryOperation)meter;

                foreach (var (name, a, b) in new[] { ("PRE_U_AC_LN_R0_A", 2.5f, -0.5f), ("PRE_U_AC_LN_R1_B", 0.125f, 7f) })
                {
                    meter.WriteRegisterFloat(MPI530Registers.Coefficient_A, a);
                    meter.WriteRegisterFloat(MPI530Registers.Coefficient_B, b);
                    meter.WriteRegister(MPI530Registers.CoefficientID, memory.GetMemoryLocation(name));
                    meter.CheckAllCoeffsCalibFlag(out var calibrated);
                    Assert.False(calibrated);
                    meter.WriteRegister(MPI530Registers.FunctionCode, (ushort)ControlRegister.WriteCalibrationCoefficient);
                }
                meter.CheckAllCoeffsCalibFlag(out var allCalibrated);

                Assert.True(allCalibrated);
                Assert.Equal(new[] { 0.125f, 7f, 0 }, standIn.Slots[1]);
                Assert.Equal(-0.5f, memory.LoadCoefficient("PRE_U_AC_LN_R0_B", MPI530Registers.Coefficient_B));
                Assert.Equal(0.125f, memory.LoadCoefficient("PRE_U_AC_LN_R1_A", MPI530Registers.Coefficient_A));
            }
        }

        /// <summary>
        /// On a firmware of the charging-station protocol the pre-measurement leaves the caller's
        /// mains type in its register when the order is sent.
        /// </summary>
        [Fact]
        public void ThePreMeasurementKeepsTheMainsTypeOnAChargingStationFirmware()
        {
            var standIn = new ModbusMeter(100, "MPI-540 2.05.040", 0);
            using (var line = new Bench<ModbusMeter>(standIn))
            {
                var meter = line.JoinApplied(new MPI540());

                meter.PreparePreMeasureZRCD(MeasureModePreZRCD.Normal, MeasureTypePreZRCD.CheckLN, MainsType.IT_TT);

                Assert.Equal((ushort)MainsType.IT_TT, standIn[(int)MPI530Registers.AdditionalIntegrationPeriod]);
            }
        }

        /// <summary>
        /// A loop measurement of the RPE only skips the pre-measurement, so the meter gets the
        /// 230 V default as the measured voltage, not the zero of an empty pre-measurement.
        /// </summary>
        [Theory]
        [InlineData(typeof(MPI530), 254, "MPI-530")]
        [InlineData(typeof(MPI535), 100, "MPI-535")]
        [InlineData(typeof(MPI536), 100, "MPI-536")]
        [InlineData(typeof(MPI540), 100, "MPI-540")]
        public void AnRpeOnlyLoopMeasurementSendsTheDefaultVoltage(Type model, byte slave, string name)
        {
            var standIn = new ModbusMeter(slave, name + " 1.05.012", 0);
            using (var line = new Bench<ModbusMeter>(standIn))
            {
                var meter = (IMeasurementZ)line.JoinApplied((ControlledDevice)Activator.CreateInstance(model));

                meter.PrepareZMeasure(MeasureFunctionCodeZ.ZLPe, MeasureTypePreZRCD.CheckLPE, true, false);

                var register = (int)MPI530Registers.ReGeneratorVoltage;
                var measured = Enumerable.Range(register, 4).SelectMany(i => new[] { (byte)(standIn[i] >> 8), (byte)standIn[i] }).Reverse().ToArray();
                Assert.Equal(230.0, BitConverter.ToDouble(measured, 0));
            }
        }

        /// <summary>
        /// A two-wire insulation measurement whose readings are all zero settles on the first
        /// full window and gives zero, not a value divided out of an empty window.
        /// </summary>
        [Theory]
        [InlineData(typeof(MPI530), 254, "MPI-530")]
        [InlineData(typeof(MPI536), 100, "MPI-536")]
        public void ATwoWireInsulationMeasurementOfZeroReadingsSettlesAtZero(Type model, byte slave, string name)
        {
            using (var line = new Bench<ModbusMeter>(new ModbusMeter(slave, name + " 1.05.012", 0)))
            {
                var meter = (IMeasurementRiso)line.JoinApplied((ControlledDevice)Activator.CreateInstance(model));

                meter.PrepareRiso2WiresMeasure(GeneratorVoltageRiso.Voltage500V);
                var result = meter.GetRiso2WiresMeasure();

                Assert.Equal(0.0, result.Riso2WireLNValue);
            }
        }
    }
}
