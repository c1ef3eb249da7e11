/*
 * Drives two meter families through their product classes over a Bench line: MIC-30 and MIC-10,
 * then MIC-2510 and MIC-2505. Each theory opens the product for the model, sets the high voltage
 * to 500 and reads it back through that family's interfaces. It then passes to Check for the steps
 * the families share: discovery, high voltage off, a coefficient write and a CRC update. The
 * families differ in their interface namespaces and in the byte order in which the meter stores a
 * float.
 */
using Stubs.Devices.MIC;
using Telbetor.Devices;
using Telbetor.Devices.Products.Communication;
using Telbetor.Devices.Products.Communication.Eeprom.Families;
using Telbetor.Devices.Interfaces;
using Telbetor.Devices.Products.Major.MIC.MIC2510.MIC2505;
using Telbetor.Devices.Products.Major.MIC.MIC2510.MIC2510;
using Telbetor.Devices.Products.Major.MIC.MIC30;
using Xunit;
using Mic10Product = Telbetor.Devices.Products.Major.MIC.MIC30.MIC10.MIC10;
using Mic30Product = Telbetor.Devices.Products.Major.MIC.MIC30.MIC30.MIC30;
using Mic2510 = Telbetor.Devices.Products.Communication.Eeprom.Families.MIC2510;
using Mic30 = Telbetor.Devices.Products.Communication.Eeprom.Families.MIC30;

namespace Telbetor.Tests.MIC
{
    /// <summary>
    /// The meters the calibration program drives through their high voltage source and raw inputs:
    /// MIC-30 / MIC-10 and MIC-2510 / MIC-2505, through their product classes.
    /// </summary>
    public class CalibrationFamiliesTests
    {
        [Theory]
        [InlineData("MIC-30")]
        [InlineData("MIC-10")]
        public void Mic30SetsTheTestVoltageReadsItSwitchesOffAndKeepsItsCalibration(string model)
        {
            var meter = new Mic30Meter(model + " 1.12");
            using (var line = new Bench<Mic30Meter>(meter))
            {
                // MIC-30 and MIC-10 each need their own product and controller, and Bench.Open
                // finds the meter on the line's port.
                ControlledDevice mic = model == "MIC-30"
                    ? Bench.Open(new Mic30Product { Controller = new MIC30SerialController() }, line.Port)
                    : Bench.Open(new Mic10Product { Controller = new MIC10SerialController() }, line.Port);
                ((Mic30.IHVSetVoltageCurrentCalibration)mic).HVSetVoltageCurrentCalibration(500);
                ((Mic30.ICheckMeasure)mic).CheckMeasure(0, out var voltage);

                // 0.5f is 0x3F000000 as an IEEE single; this family stores it low byte first, so
                // it ends in 0x3F.
                Check(mic, meter, model, "CD5678", "1.12", voltage, new byte[] { 0, 0, 0, 0x3F });
            }
        }

        [Theory]
        [InlineData("MIC-2510")]
        [InlineData("MIC-2505")]
        public void Mic2510SetsTheTestVoltageReadsItSwitchesOffAndKeepsItsCalibration(string model)
        {
            var meter = new Mic2510Meter(model + " 1.07");
            using (var line = new Bench<Mic2510Meter>(meter))
            {
                ControlledDevice mic = model == "MIC-2510"
                    ? Bench.Open(new MIC2510 { Controller = new MIC2510SerialController() }, line.Port)
                    : Bench.Open(new MIC2505 { Controller = new MIC2505SerialController() }, line.Port);
                ((Mic2510.IHVSetVoltageCurrentCalibration)mic).HVSetVoltageCalibration(500);
                ((Mic2510.ICheckMeasure)mic).CheckMeasure(0, out var voltage);

                // This family stores the same 0x3F000000 high byte first.
                Check(mic, meter, model, "EF9012", "1.07", voltage, new byte[] { 0x3F, 0, 0, 0 });
            }
        }

        /// <summary>
        /// The rest of the job, the same on both families: identity, the voltage read back, high
        /// voltage off, a coefficient written in the meter's byte order and the CRC brought up to date.
        /// </summary>
        private static void Check(ControlledDevice mic, MicMeter meter, string model, string serial, string version, float voltage, byte[] half)
        {
            // Discovery reads name, serial and version; the values are asserted only after all the
            // steps have run.
            var found = ((IDiscoverableDeviceController)mic).ObtainDeviceDiscoveryParameters();
            ((ISwitchHVOff)mic).SwitchHVOff();
            var memory = (IMemoryDeviceParameter)mic;
            memory.WriteDeviceParameterIntoMemory(0.5, "A_VOLT_2_DC", DeviceParameterValueType.Single);
            ((IUpdateCRC)mic).UpdateCrc(out _);

            Assert.Equal((model, serial, version), (found.DeviceName, found.SerialNumber, found.SoftwareVersion));
            Assert.Equal(500f, voltage);
            Assert.Equal(0, meter.TestVoltage);
            Assert.Equal(0.5, memory.ReadDeviceParameterFromMemory("A_VOLT_2_DC", DeviceParameterValueType.Single));
            Assert.Equal(half, meter.Memory.Skip(0x10).Take(4));
            // Holds only if UpdateCrc wrote a CRC that matches the changed memory.
            Assert.True(meter.CalibrationValid);
        }
    }
}
