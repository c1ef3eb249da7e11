/*
 * Tests the EVSE-01 EV tester and its calibrator (UK) against their stubs. The tester tests cover
 * identification, line and path measurements, saving calibration memory, and refusal while busy.
 * The calibrator tests cover saving memory and reading back the calibration date. Memory edits
 * work on a loaded copy: ReadMemory loads it, the Set calls change it, and SaveMemory sends it to
 * the device. A later TestOpenedController reads the identification again.
 */
using Stubs.Devices.FamiliesA;
using Telbetor.Devices.Communication.Exceptions;
using Telbetor.Devices.Products.Major.EVSE.EVSE01.EV;
using Telbetor.Devices.Products.Major.EVSE.EVSE01.UK;
using Xunit;

namespace Telbetor.Tests.FamiliesA
{
    public class Evse01Tests
    {
        [Fact]
        public void TheEvTesterIsIdentifiedAndItsControllerTested()
        {
            using var bench = new Bench<Evse01Tester>(new Evse01Tester());
            var ev = bench.Join(new EV(), new EVSerialController());

            var test = ev.TestOpenedController();
            var found = ev.ObtainDeviceDiscoveryParameters();

            Assert.True(test.TestResult, test.TestMessage);
            Assert.Equal(("EVSE-01", "AB1234", "07"), (found.DeviceName, found.SerialNumber, found.SoftwareVersion));
            Assert.Equal("2319", ev.GetPCBVersion());
        }

        [Fact]
        public void TheEvTesterMeasuresItsLinesAndPaths()
        {
            using var bench = new Bench<Evse01Tester>(new Evse01Tester());
            var ev = bench.Join(new EV(), new EVSerialController());

            ev.MeasurePPLine(out var ppResistance, out var ppPosition);
            // The last two outputs of the CP line measurement are discarded; only frequency, duty
            // and the two voltage extremes are checked.
            ev.MeasureCPLine(1000f, 53.3f, out var frequency, out var duty, out var vMax, out var vMin, out _, out _);
            ev.MeasureCodingResistor(out var coding);
            var paths = ev.MeasureAllPathsResistances();

            Assert.Equal((680f, PPswitchPositionEnum.PP_13A), (ppResistance, ppPosition));
            Assert.Equal((1000f, 53.3f, 12f, -12f), (frequency, duty, vMax, vMin));
            Assert.Equal(1500f, coding);
            // The path result holds 30 entries, and a single one is looked up by its enum.
            Assert.Equal(30, paths.PathsResistance.Count);
            Assert.Equal(0.25f, paths.FindPathResistance(MeasureAllPathsResistanceOutputEnum.R10_L3_L));
        }

        [Fact]
        public void TheEvTesterSavesItsCalibrationMemory()
        {
            using var bench = new Bench<Evse01Tester>(new Evse01Tester());
            var ev = bench.Join(new EV(), new EVSerialController());
            // The controller is tested and memory is read before any edit, so the edits apply to a
            // copy loaded from the device.
            ev.TestOpenedController();
            ev.ReadMemory();

            ev.SetIntoInternalMemory("COEFF_R_PE_N", 1.02f);
            ev.SetPCBVersion(24, 20);
            ev.SetSerialNumber("CD4321");
            ev.SetCalibrationDate(new DateTime(2024, 3, 7));
            ev.SaveMemory();
            // The second test call re-reads the identification, so GetPCBVersion below reflects
            // what was saved rather than the first answer.
            ev.TestOpenedController();

            // ReadFloat(20) reads the float the stub holds at byte 20, where this coefficient is
            // expected after the save.
            Assert.Equal(1.02f, bench.Meter.ReadFloat(20));
            // The identification is the plain concatenation of name, serial, version "07", PCB
            // version 24 and 20 as "2420", and the date as day, month, year ("07032024").
            Assert.Equal("EVSE-01CD4321072420" + "07032024", bench.Meter.Identification);
            Assert.Equal("2420", ev.GetPCBVersion());
        }
    
        [Fact]
        public void ABusyTesterRefusesToSaveItsMemory()
        {
            // Busy is set on the stub before joining, so every request from the controller meets a
            // busy device.
            using var bench = new Bench<Evse01Tester>(new Evse01Tester { Busy = true });
            var ev = bench.Join(new EV(), new EVSerialController());
            ev.TestOpenedController();
            ev.ReadMemory();
            ev.SetIntoInternalMemory("COEFF_R_PE_N", 1.02f);

            // The refusal surfaces as AnswerIncorrectException carrying the busy-device resource
            // text.
            var refused = Assert.Throws<AnswerIncorrectException>(() => ev.SaveMemory());

            Assert.Equal(Telbetor.Devices.Products.Properties.Resources.E_DeviceIsBusy, refused.Message);
            // Zero at offset 20 shows the stub's memory was left unchanged by the refused save.
            Assert.Equal(0f, bench.Meter.ReadFloat(20));
        }

        [Fact]
        public void TheCalibratorSavesItsWholeMemoryAndMeasuresItsReferenceResistor()
        {
            using var bench = new Bench<Evse01Calibrator>(new Evse01Calibrator());
            var uk = bench.Join(new UK(), new UKSerialController());

            var test = uk.TestOpenedController();
            uk.SetIntoInternalMemoryCalibrator("REF_R1", 100.5f);
            uk.SetIntoInternalMemoryCalibrator("MEASED_FREQ", 49.98f);
            // Both calibrator values are checked in the stub's memory, at offsets 16 and 60, after
            // a single save.
            uk.SaveMemoryCalibrator();

            Assert.True(test.TestResult, test.TestMessage);
            Assert.Equal((100.5f, 49.98f), (bench.Meter.ReadFloat(16), bench.Meter.ReadFloat(60)));
            // The reference resistance comes from the stub's measurement, not from the REF_R1
            // value stored above.
            Assert.Equal(1000.2f, uk.MeasRefResistanceCalibrator());
        }

        [Fact]
        public void TheCalibratorReadsBackTheCalibrationDateItWasGiven()
        {
            using var bench = new Bench<Evse01Calibrator>(new Evse01Calibrator());
            var uk = bench.Join(new UK(), new UKSerialController());
            // Memory is read first so the date is set on a loaded copy.
            uk.ReadMemoryCalibrator();

            uk.SetCalibrationDate(new DateTime(2024, 3, 7));

            Assert.Equal(new DateTime(2024, 3, 7), uk.GetCalibrationDate());
        }
    }
}
