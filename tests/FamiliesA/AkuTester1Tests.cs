/*
 * Tests drive the AKUTESTER1 battery tester controller against a simulated device on a bench. Each
 * test wraps the stub in a Bench, then joins the product object with its serial controller. All
 * later calls go through the object that Join returns. The first test checks identification, the
 * controller self-test and calibration mode. The second writes coefficients and settings, then
 * checks measurements and the state the stub recorded.
 */
using Stubs.Devices.FamiliesA;
using Telbetor.Devices;
using Telbetor.Devices.Products.Communication.Eeprom.Families.AKUTESTER1.Enums;
using Telbetor.Devices.Products.Major.Others.AKUTESTER1;
using Telbetor.Devices.Testers.BatteryTester.AkuTester1.Enums;
using Xunit;

namespace Telbetor.Tests.FamiliesA
{
    public class AkuTester1Tests
    {
        [Fact]
        public void TheBatteryTesterIsIdentifiedAndItsControllerTested()
        {
            using var bench = new Bench<AkuTester1>(new AkuTester1());
            var tester = bench.Join(new AKUTESTER1(), new AKUTESTER1SerialController());

            var test = tester.TestOpenedController();

            Assert.True(test.TestResult, test.TestMessage);
            Assert.True(tester.CheckCalibrationMode());
            Assert.Equal("AKUTESTER1", tester.ObtainDeviceDiscoveryParameters().DeviceName);
        }

        [Fact]
        public void TheBatteryTesterTakesItsSettingsAndMeasuresWithItsCoefficients()
        {
            using var bench = new Bench<AkuTester1>(new AkuTester1());
            var tester = bench.Join(new AKUTESTER1(), new AKUTESTER1SerialController());
            // The coefficients go into memory before any measurement so that the scaled voltage
            // below is computed with them.
            tester.WriteDeviceParameterIntoMemory(1.5, nameof(CoefficientsNames.COEF_MEAS_U_A), DeviceParameterValueType.Single);
            tester.WriteDeviceParameterIntoMemory(0.25, nameof(CoefficientsNames.COEF_MEAS_U_B), DeviceParameterValueType.Single);

            tester.SetControlLine(ControlLineSettings.CHG_VOLT_A_Enable);
            tester.SetVoltage(8.5);
            tester.SetCurrent(2);
            tester.SetWorkMode(Mode.Charge);
            tester.SetRtc(2024, 3, 7, 12, 30, 15);
            tester.Write(0x21, 0x5A);

            Assert.Equal(8.5f, tester.NoScaleMeasure(MeasureChannel.Voltage));
            // The expected value fits raw × A + B with the coefficients written above: 8.5 × 1.5 +
            // 0.25 = 12.75 + 0.25 = 13.
            Assert.Equal(13f, tester.ScaleMeasure(MeasureChannel.Voltage));
            Assert.Equal(2f, tester.NoScaleMeasure(MeasureChannel.Current));
            Assert.Equal(0x5A, tester.Read(0x21));
            // The stub keeps the last control-line word it was sent. Enabling the one line above
            // is expected to leave it at 0x101.
            Assert.Equal((ushort)0x101, bench.Meter.ControlLine);
            // The clock is compared as a whole DateTime, so every field passed to SetRtc must
            // reach the stub.
            Assert.Equal(new DateTime(2024, 3, 7, 12, 30, 15), bench.Meter.Clock);
        }
    }
}
