using Stubs.Devices.MIC;
using Telbetor.Devices;
using Telbetor.Devices.Interfaces;
using Telbetor.Devices.Products.Communication;
using Telbetor.Devices.Products.Communication.Eeprom.Families;
using Telbetor.Devices.Products.Communication.Eeprom.Families.MIC2501;
using Telbetor.Devices.Products.Major.MIC.MIC2501;
using Telbetor.Devices.Products.Major.MIC.MIC5001;
using Telbetor.Devices.Products.Major.MIC.MICRSX.MICRS2;
using Xunit;

namespace Telbetor.Tests.MIC
{
    /// <summary>
    /// The meters of the MIC-2501 protocol through their product classes: the MIC-RS2 (over its
    /// measuring board), the MIC-2501 and the MIC-5001.
    /// </summary>
    public class Mic2501FamilyTests
    {
        [Theory]
        [InlineData("MIC-RS2", "0.9.5")]
        [InlineData("MIC-2501", "2.05")]
        [InlineData("MIC-5001", "2.05")]
        public void TheMeterMeasuresAtTheVoltageSetSwitchesOffAndKeepsItsCalibration(string model, string version)
        {
            // Micrs2Meter has to be usable as a Mic2501Meter, both for this conditional and for
            // the Bench type.
            var meter = model == "MIC-RS2" ? new Micrs2Meter() : new Mic2501Meter(model + " 2.05");
            using (var line = new Bench<Mic2501Meter>(meter))
            {
                var mic = Open(model, line.Port);
                var found = ((IDiscoverableDeviceController)mic).ObtainDeviceDiscoveryParameters();
                ((IMeasure)mic).SetState(MeasureTypeEnum.Riso, 500);
                var measure = ((IMeasure)mic).GetMeasure();
                ((ISwitchHVOff)mic).SwitchHVOff();
                var memory = (IMemoryDeviceParameter)mic;
                memory.WriteDeviceParameterIntoMemory(0.5, "A_VOLT_2_DC", DeviceParameterValueType.Single);
                ((IUpdateCRC)mic).UpdateCrc(out _);

                Assert.Equal((model, "AB1234", version), (found.DeviceName, found.SerialNumber, found.SoftwareVersion));
                Assert.Equal((MeasureTypeEnum.Riso, 500f, 1500f), (measure.MeasureType, measure.URms, measure.Resistance));
                Assert.Equal(0, meter.TestVoltage);
                Assert.Equal(0.5, memory.ReadDeviceParameterFromMemory("A_VOLT_2_DC", DeviceParameterValueType.Single));
                // These meters store 0.5f (0x3F000000) high byte first at 0x10.
                Assert.Equal(new byte[] { 0x3F, 0, 0, 0 }, meter.Memory.Skip(0x10).Take(4));
                Assert.True(meter.CalibrationValid);
            }
        }

        /// <summary>
        /// The product opened as a session opens it, with the background runner its measuring
        /// orders need (the MIC-RS2 runs them on its measuring board's controller).
        /// </summary>
        private static ControlledDevice Open(string model, string port)
        {
            // The default branch covers MIC-5001 and any model not listed.
            switch (model)
            {
                case "MIC-RS2":
                    var rs2 = Bench.Open(new MICRS2 { Controller = new MICRS2SerialController() }, port);
                    // For the MIC-RS2 the runner goes on the measuring board's controller, reached
                    // through MB, not on the product's own.
                    rs2.Realizer.MB.Realizer.BackgroundProcedureController = new Operator();
                    return rs2;
                case "MIC-2501":
                    var mic2501 = Bench.Open(new MIC2501 { Controller = new MIC2501SerialController() }, port);
                    mic2501.Realizer.BackgroundProcedureController = new Operator();
                    return mic2501;
                default:
                    var mic5001 = Bench.Open(new MIC5001 { Controller = new MIC5001SerialController() }, port);
                    mic5001.Realizer.BackgroundProcedureController = new Operator();
                    return mic5001;
            }
        }
    }
}
