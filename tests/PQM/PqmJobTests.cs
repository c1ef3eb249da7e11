/*
 * Drives each PQM job end to end: a Bench wraps an analyser object that answers the serial line,
 * JoinChosen attaches a product with its chosen controller to it, and each test calls product
 * methods and checks the decoded results against values the analyser itself generates or records.
 * The PQM-707 and the PQM-750 each get an identification and controller test, a read of
 * configuration, phases and harmonics, and a configuration write that is then read back. The
 * virtual PQM-707 runs with no bench at all and answers from data set through SetPhases.
 */
using System.Text;
using Stubs.Devices.PQM;
using Telbetor.Devices.Products.Communication.PQM.Enums;
using Telbetor.Devices.Products.Major.PQM.Virtual;
using Xunit;
using static Stubs.Devices.PQM.Pqm707Analyser;
using Pqm707 = Telbetor.Devices.Products.Major.PQM.PQM707.PQM707;
using Pqm750 = Telbetor.Devices.Products.Major.PQM.PQM750.PQM750;
using PqLiveBasic = Telbetor.Devices.Products.Communication.PQM.Families.PQM750.OID.PqLiveBasic;

namespace Telbetor.Tests.PQM
{
    /// <summary>
    /// The jobs of the PQM analysers, each through the product, its serial controller, the
    /// communication and the frame builder to the analyser stand-in; and the virtual PQM.
    /// </summary>
    public class PqmJobTests
    {
        [Fact]
        public void IdentifiesThePqm707AndTestsItsController()
        {
            using (var line = new Bench<Pqm707Analyser>(new Pqm707Analyser()))
            {
                // With open set to false the controller starts closed, so the closed-controller
                // test runs first and access is opened explicitly before the opened test and the
                // discovery read.
                var pqm = line.JoinChosen(new Pqm707(), open: false);
                var closed = pqm.Realizer.TestClosedController();
                Assert.True(closed.TestResult, closed.TestMessage);
                // The closed test's message carries name, version and serial run together, the
                // same text ObtainDeviceName returns.
                Assert.Contains("PQM-707 v1.14.002AB1234", closed.TestMessage);

                Assert.True(pqm.Realizer.OpenAccess(null));
                Assert.True(pqm.Realizer.TestOpenedController().TestResult);
                var found = pqm.ObtainDeviceDiscoveryParameters();
                Assert.True(found.OperationResult, found.ErrorMessage);
                // The device name keeps its trailing space as decoded from the answer, while
                // version and serial come back split apart.
                Assert.Equal(("PQM-707 ", "v1.14.002", "AB1234"), (found.DeviceName, found.SoftwareVersion, found.SerialNumber));
                pqm.EnterDefaultPin();
            }
        }

        [Fact]
        public void ReadsThePqm707ConfigurationPhasesAndHarmonics()
        {
            using (var line = new Bench<Pqm707Analyser>(new Pqm707Analyser()))
            {
                var pqm = line.JoinChosen(new Pqm707());
                var point = pqm.GetConfigurationPoint(2);
                // Point 2 of the analyser carries revision 9 and a 50-harmonic count, so these
                // fields come straight from that frame.
                Assert.Equal((ConfigurationFrameRevisionEnum.Revision9, (byte)2, 230f, Mains.WyeN, ClampsTypeEnum.C4, true, HarmonicCountEnum.Count50),
                    (point.FrameRevision, point.PointNumber, point.Voltage, point.MainsType, point.ClampsTypeIN, point.VoltageNPe, point.HarmonicCount));
                Assert.Equal("POINT 2", Encoding.ASCII.GetString(point.PointName).TrimEnd('\0'));

                var measure = pqm.GetMeasure(PhaseConnectorsEnum.L3);
                // Expected values come from the analyser's Reading helper with the same arguments
                // it used to fill the answer, so a field read from the wrong slot fails even when
                // its value looks plausible.
                Assert.Equal((Reading(0, 0), Reading(3, 0), Reading(3, 2), Reading(3, 3), Reading(3, 25)), (measure.Frequency, measure.Urms, measure.Udc, measure.Irms, measure.K));
                // The first flag is false, so L1 is not asked for and stays null, while L2, N and
                // the totals are filled.
                var phases = pqm.ReadPhases(false, true, false, true, true);
                Assert.Null(phases.L1);
                Assert.Equal((Reading(2, 29), Reading(4, 15), Reading(0, 23)), (phases.L2.Plt, phases.N.Dpf, phases.Total.I2i1));

                var harmonics = pqm.ReadHarmonics(PhaseConnectorsEnum.L2, HarmonicCountEnum.Count40, true, true, true, true, true, true, true, true, true);
                // Asking for Count40 gives 40 entries per table, so index 39 is the last harmonic.
                Assert.Equal(40, harmonics.HarmAmpU.Table.Length);
                Assert.Equal((Harmonic(1, 0, 39), Harmonic(1, 1, 0), 0f), (harmonics.HarmAmpU.Table[39], harmonics.HarmAmpI.Table[0], harmonics.HarmAngU.Table[0]));
            }
        }

        [Fact]
        public void WritesAPqm707ConfigurationPointAndReadsItBack()
        {
            using (var line = new Bench<Pqm707Analyser>(new Pqm707Analyser()))
            {
                var pqm = line.JoinChosen(new Pqm707());
                pqm.SetConfigurationPoint(400f, FrequencyTypeEnum._60Hz, ClampsTypeEnum.C5);

                // Points records the frame as written for point 1: revision 9 layout, voltage 400,
                // frequency code 1 for 60 Hz, mains code 3 and clamp code 3 on all four clamps for
                // C5.
                Assert.Equal(PointFrame(9, 1, "POINT 1", 400, 1, 3, new byte[] { 3, 3, 3, 3 }, true, 50), line.Meter.Points[1]);
                var point = pqm.GetConfigurationPoint(1);
                Assert.Equal((400f, FrequencyTypeEnum._60Hz, Mains.WyeN, ClampsTypeEnum.C5, ClampsTypeEnum.C5), (point.Voltage, point.Frequency, point.MainsType, point.ClampsTypeI1, point.ClampsTypeIN));
            }
        }

        [Fact]
        public void TheVirtualPqmAnswersFromItsOwnData()
        {
            // No bench here: with VirtualModule set, the product answers from data held in the
            // product itself, which SetPhases changes.
            var product = new Pqm707();
            product.Controller = product.CreateChosenController();
            product.VirtualModule = true;

            Assert.Equal("PQM-707 FW1.13HWbCB1234", product.ObtainDeviceName());
            var found = product.ObtainDeviceDiscoveryParameters();
            Assert.Equal(("PQM-707", "CB1234", "FAKE"), (found.DeviceName, found.SerialNumber, found.HardwareVersion));
            // Each SetPhases call overwrites one entry of the virtual data, and the reads below
            // see the new values.
            product.SetPhases(PqmFakeData.FluctuationPercent, 0);
            product.SetPhases(PqmFakeData.UrmsL2, 240);
            product.SetPhases(PqmFakeData.HarmonicIndex, 3);
            product.SetPhases(PqmFakeData.HarmonicAmplitude, 7.5f);
            product.SetPhases(PqmFakeData.IrmsL3, 0);

            var measure = product.GetMeasure(PhaseConnectorsEnum.L2);
            // Urms shows the 240 set for L2, while frequency, Udc and K keep the product's own
            // figures.
            Assert.Equal((50f, 240f, 222f, 332f), (measure.Frequency, measure.Urms, measure.Udc, measure.K));
            Assert.Equal(1.4, measure.Irms, 5);
            var phases = product.ReadPhases(true, true, true, true, true);
            // P on L2 is Urms times Irms times 0.56: 240 × 1.4 × 0.56 = 188.16, checked to three
            // decimals.
            Assert.Equal(240 * 1.4 * 0.56, phases.L2.P, 3);
            // L3 draws no current, so its own energies stay 0 whatever L1 and L2 used.
            Assert.Equal((0f, 0f, 0f, 0f, 0f), (phases.L3.EpPlus, phases.L3.EpMinus, phases.L3.EqPlus, phases.L3.EqMinus, phases.L3.Es));
            // With one phase at zero current the totals still have to be numbers, not NaN.
            Assert.False(float.IsNaN(phases.Total.P) || float.IsNaN(phases.Total.Q) || float.IsNaN(phases.Total.S));
            Assert.Equal(phases.Total.Dpf, phases.Total.Pf, 4);
            var harmonics = product.ReadHarmonics(PhaseConnectorsEnum.L1, HarmonicCountEnum.Count40, false, false, false, false, false, false, false, true, true);
            // HarmonicIndex 3 with amplitude 7.5 lands at Table[2] of the current amplitudes, so
            // harmonic indexes are counted from 1; only the last two flags are set, and they give
            // HarmAmpU and HarmAmpI.
            Assert.Equal((40, 15f, 7.5f), (harmonics.HarmAmpU.Table.Length, harmonics.HarmAmpU.Table[0], harmonics.HarmAmpI.Table[2]));
            // The voltage angle table is not asked for and comes back filled with NaN rather than
            // zeros.
            Assert.All(harmonics.HarmAngU.Table, x => Assert.True(float.IsNaN(x)));

            // The virtual module keeps the written point, so reading point 1 returns the new
            // voltage, frequency and clamps.
            product.SetConfigurationPoint(400f, FrequencyTypeEnum._60Hz, ClampsTypeEnum.C5);
            var point = product.GetConfigurationPoint(1);
            Assert.Equal((400f, FrequencyTypeEnum._60Hz, Mains.WyeN, ClampsTypeEnum.C5), (point.Voltage, point.Frequency, point.MainsType, point.ClampsTypeI2));
        }

        [Fact]
        public void IdentifiesThePqm750AndTestsItsController()
        {
            using (var line = new Bench<Pqm750Analyser>(new Pqm750Analyser()))
            {
                // Same order as for the PQM-707: closed test, explicit open, then discovery.
                var pqm = line.JoinChosen(new Pqm750(), open: false);
                var closed = pqm.Realizer.TestClosedController();
                Assert.True(closed.TestResult, closed.TestMessage);
                Assert.Contains("PQM-750 v2.01.005XY9876", closed.TestMessage);

                Assert.True(pqm.Realizer.OpenAccess(null));
                var found = pqm.ObtainDeviceDiscoveryParameters();
                Assert.True(found.OperationResult, found.ErrorMessage);
                Assert.Equal(("PQM-750 ", "v2.01.005", "XY9876"), (found.DeviceName, found.SoftwareVersion, found.SerialNumber));
            }
        }

        [Fact]
        public void ReadsThePqm750ConfigurationPhasesAndHarmonics()
        {
            using (var line = new Bench<Pqm750Analyser>(new Pqm750Analyser()))
            {
                var pqm = line.JoinChosen(new Pqm750());
                var point = pqm.GetConfigurationPoint(3);
                Assert.Equal((230f, FrequencyTypeEnum._50Hz, Mains.WyeN), (point.Voltage, point.Frequency, point.MainsType));

                var phases = pqm.ReadPhases(true, false, false, true, true);
                // Live gives the analyser's value for a block and an OID; this local function
                // fixes the block used with the PqLiveBasic OIDs, so each phase field is matched
                // to its own OID.
                float Live(PqLiveBasic oid) => Pqm750Analyser.Live(0x71, (int)oid);
                Assert.Equal((Live(PqLiveBasic.OID_FN_PQ_BASIC_VOLTAGE_RMS_U1N), Live(PqLiveBasic.OID_FN_PQ_BASIC_CURRENT_RMS_I1), Live(PqLiveBasic.OID_FN_PQ_BASIC_FLICKER_PLT_U1)),
                    (phases.L1.Urms, phases.L1.Irms, phases.L1.Plt));
                Assert.Equal((Live(PqLiveBasic.OID_FN_PQ_BASIC_VOLTAGE_TIDR_U1N), Live(PqLiveBasic.OID_FN_PQ_BASIC_VOLTAGE_TIDF_U1N)), (phases.L1.UtidR, phases.L1.UtidF));
                // The neutral current lands in N and the 10-second frequency in Total.
                Assert.Equal((Live(PqLiveBasic.OID_FN_PQ_BASIC_CURRENT_RMS_IN), Live(PqLiveBasic.OID_FN_PQ_BASIC_FREQUENCY_10S)), (phases.N.Irms, phases.Total.F));

                var harmonics = pqm.ReadHarmonics(PhaseConnectorsEnum.L3, HarmonicCountEnum.Count50, false, false, false, false, false, false, false, true, true);
                // Harmonic entries follow consecutive OIDs from 513, so Table[49] of a 50-count
                // read is OID 562 (513 + 49), and the current table starts again at OID 513 in the
                // next block.
                Assert.Equal((Pqm750Analyser.Live(0x72, 513), Pqm750Analyser.Live(0x72, 562), Pqm750Analyser.Live(0x73, 513)),
                    (harmonics.HarmAmpU.Table[0], harmonics.HarmAmpU.Table[49], harmonics.HarmAmpI.Table[0]));
            }
        }

        [Fact]
        public void WritesThePqm750ConfigurationUnderItsPin()
        {
            using (var line = new Bench<Pqm750Analyser>(new Pqm750Analyser()))
            {
                var pqm = line.JoinChosen(new Pqm750());
                pqm.SetConfigurationPoint(400f, FrequencyTypeEnum._60Hz, ClampsTypeEnum.C5);

                // Voltage, frequency code 1 for 60 Hz and mains code 2 for WyeN are stored, and
                // Unlocked is false again after the write; the PQM-750 codes WyeN as 2 where the
                // PQM-707 frame uses 3.
                Assert.Equal((400f, (byte)1, (byte)2, false), (line.Meter.Voltage, line.Meter.Frequency, line.Meter.Mains, line.Meter.Unlocked));
                // Written lists register addresses in the order they were written, so these three
                // writes must come in exactly this sequence.
                Assert.Equal(new[] { 0x7000 + 2000, 0x2000 + 2006, 0x7000 + 2007 }, line.Meter.Written);
                var point = pqm.GetConfigurationPoint(1);
                Assert.Equal((400f, FrequencyTypeEnum._60Hz, Mains.WyeN), (point.Voltage, point.Frequency, point.MainsType));
            }
        }
    }
}
