/*
 * Tests the FT-01 flash-test board controller against a simulated IbBoards bench. Most tests build
 * a board with Board(), join an FT01FlashTestBoard and its serial controller through Bench.Join,
 * and drive the board through identification, adjustment-mode relays and states, calibration dates
 * and the pre-measure and flash-test events. They then check the values read back and what the
 * stub board recorded. StartedFlashTest holds the event sequence the two flash-run tests share.
 * The register-flag test and the virtual-board test need no bench.
 */
using Stubs.Devices.FamiliesA;
using Telbetor.Devices.Communication.Exceptions;
using Telbetor.Devices.Products.Communication.Eeprom.Families.FT.FT01;
using Telbetor.Devices.Products.Communication.Eeprom.Families.FT.FT01.Enums;
using Telbetor.Devices.Products.Communication.Eeprom.Families.PAT.PAT86.Containers;
using Telbetor.Devices.Products.Communication.Eeprom.Families.PAT.PAT86.Containers.Measures;
using Event = Telbetor.Devices.Products.Communication.Eeprom.Families.PAT.PAT86.Enums.Event;
using MeasureType = Telbetor.Devices.Products.Communication.Eeprom.Families.PAT.PAT86.Enums.MeasureType;
using MeterState = Telbetor.Devices.Products.Communication.Eeprom.Families.PAT.PAT86.Enums.MeterState;
using ResultsFlags = Telbetor.Devices.Products.Communication.Eeprom.Families.PAT.PAT86.ResultsFlags;
using Telbetor.Devices.Products.Major.FT.FT01;
using Xunit;

namespace Telbetor.Tests.FamiliesA
{
    public class Ft01Tests
    {
        /// <summary>
        /// Each call builds a fresh board, so one test's changes to Reported or to its callbacks
        /// never reach another. The board sits under key 6, the key the relay test looks up.
        /// RangeMeasurement answers key 0x002B with 230.5 when scaled and 2305 when not, and key
        /// 0x0077 with 12.5. These come back as Rms and Avg. Reported[0x4029] starts at 1, which
        /// the pre-measure theory overwrites per row.
        /// </summary>
        private static IbBoard Board() =>
            new IbBoard(6, "NY0042102RFT-01  2321 ", 264, 0x402B, 0x402C)
            {
                CalibrationDaysOffset = 40,
                RangeMeasurement = (range, scaled) => new Dictionary<ushort, object> { [0x002B] = scaled ? 230.5f : 2305f, [0x0077] = 12.5f },
                Reported = { [0x4029] = (byte)1 }
            };

        [Fact]
        public void TheFlashTestBoardIsIdentifiedAndItsControllerTested()
        {
            // The bench is disposed when the test ends, and each test opens its own.
            using var bench = new Bench<IbBoards>(new IbBoards(Board()));
            var ft = bench.Join(new FT01FlashTestBoard(), new FT01FlashTestBoardSerialController());

            var test = ft.TestOpenedController();
            var found = ft.ObtainDeviceDiscoveryParameters();

            Assert.True(test.TestResult, test.TestMessage);
            // Worked example: the identification "NY0042102RFT-01  2321 " must come back as name
            // FT-01, serial NY0042, software 1.02 and hardware 2321.
            Assert.Equal(("FT-01", "NY0042", "1.02", "2321"), (found.DeviceName, found.SerialNumber, found.SoftwareVersion, found.HardwareVersion));
            Assert.False(ft.CheckBootloaderMode());
        }

        [Fact]
        public void InAdjustmentModeTheBoardSwitchesAndChecksItsRelaysStatesAndRanges()
        {
            using var bench = new Bench<IbBoards>(new IbBoards(Board()));
            var ft = bench.Join(new FT01FlashTestBoard(), new FT01FlashTestBoardSerialController());

            // Adjustment mode has to be entered first: the refusal test shows RelayOn throwing
            // without it.
            ft.EnterCalibration();
            ft.RelayOn((byte)RelayId.REL_K1);
            ft.SetState(StateId.STATE_IS_OVT, true);
            // The scaled request gets 230.5 and 12.5 from the stub, while MeasureNoScaleRmsAvg
            // below gets the unscaled 2305 for the same range.
            var scaled = ft.CheckMeasureRmsAvg(Ranges.U_0);

            Assert.True(ft.CheckCalibrationMode());
            // Only K1 was switched on and only OVT set, so KMAINS off and OVC clear show that each
            // relay and state is addressed on its own.
            Assert.Equal((true, false), (ft.CheckRelay(RelayId.REL_K1), ft.CheckRelay(RelayId.REL_KMAINS)));
            Assert.Equal((true, false), (ft.CheckState(StateId.STATE_IS_OVT), ft.CheckState(StateId.STATE_IS_OVC)));
            Assert.Equal((230.5f, 12.5f), (scaled.Rms, scaled.Avg));
            Assert.Equal(2305f, ft.MeasureNoScaleRmsAvg(Ranges.U_0).Rms);
        }

        [Fact]
        public void OutsideAdjustmentModeTheBoardRefusesARelay()
        {
            using var bench = new Bench<IbBoards>(new IbBoards(Board()));
            var ft = bench.Join(new FT01FlashTestBoard(), new FT01FlashTestBoardSerialController());

            // Outside adjustment mode the board's refusal surfaces as AnswerIncorrectException,
            // and its message names Adjustment Mode.
            var refused = Assert.Throws<AnswerIncorrectException>(() => ft.RelayOn((byte)RelayId.REL_K1));

            Assert.Contains("Adjustment Mode", refused.Message);
            // Relay entry 1 of board 6 must still be off after the refused command.
            Assert.False(bench.Meter.Boards[6].Relays[1]);
        }

        [Fact]
        public void TheCalibrationDatesAndSerialNumberAreWrittenAndReadBack()
        {
            using var bench = new Bench<IbBoards>(new IbBoards(Board()));
            var ft = bench.Join(new FT01FlashTestBoard(), new FT01FlashTestBoardSerialController());

            ft.SetLastCalibrationDateTime(new DateTime(2024, 3, 7));
            ft.SetNextCalibrationDateTime(new DateTime(2025, 3, 7, 18, 0, 0));
            ft.SetSerialNumber("NY4242");

            var dates = ft.GetCalibrationTime();
            // The next date was written with 18:00 but reads back at midnight, so only the date
            // survives the round trip.
            Assert.Equal((new DateTime(2024, 3, 7), new DateTime(2025, 3, 7)), (dates.LastCalibration, dates.NextCalibration));
            Assert.Equal("NY4242", ft.ObtainSerialNumber());
        }

        /// <summary>
        /// Rows: supply 1 with 0.1 and 0.2 on the object gives PreMeasure and Ready. A DC value of
        /// 60 gives AlertOverloadPTG without Ready. Supply 0 gives AlertIncorrectMainsVoltage.
        /// </summary>
        [Theory]
        [InlineData(1, 0.1f, 0.2f, MeterState.PreMeasure, true)]
        [InlineData(1, 60f, 0.2f, MeterState.AlertOverloadPTG, false)]
        [InlineData(0, 0.1f, 0.2f, MeterState.AlertIncorrectMainsVoltage, false)]
        public void BeforeAFlashTestTheStatusShowsTheSupplyAndTheVoltageOnTheObject(byte supply, float dc, float ac, MeterState state, bool ready)
        {
            var board = Board();
            board.Reported[0x4029] = supply;
            // Once an event reaches the board, the callback puts 0 under 0x801F, the same value
            // StartedFlashTest writes directly before its pre-measure.
            board.OtherEvent = (id, value) => board.Reported[0x801F] = (byte)0;
            board.Reported[0x0002] = dc;
            board.Reported[0x0003] = ac;
            using var bench = new Bench<IbBoards>(new IbBoards(board));
            var ft = bench.Join(new FT01FlashTestBoard(), new FT01FlashTestBoardSerialController());

            ft.SetEvent(Event.StartPreMeasure, ft.GetAllTestParameters().First(x => x.MeasureType == MeasureType.FlashTestFast));
            var status = ft.GetStatusInfo();

            Assert.Equal((state, ready), (status.MeterState, Status.FlagReady.Is(status.Flags)));
            // The value placed under 0x4029 is expected back unchanged as ChargingStatus.
            Assert.Equal((int)supply, (int)status.ChargingStatus);
            // Exactly one event, 0x7000, must reach the board: the status poll sends none of its
            // own.
            Assert.Equal(0x7000, board.Events.Single().Key);
        }

        [Fact]
        public void ClearingARelayFlagOrAssigningTheMaskKeepsTheOtherBitsOfTheSoftwareRegister()
        {
            // Clearing the two flags removes 0x0201 from 0x00FF0301, leaving 0x00FF0100. Assigning
            // Mask 0x0F00 replaces only the upper half, 0x00FF, giving 0x0F000301. Every other bit
            // is kept in both cases.
            var flags = new FT01FlashTestBoardSoftwareRegisterFlags(0x00FF0301) { RelayOutput = false, ReservedBit14 = false };
            var masked = new FT01FlashTestBoardSoftwareRegisterFlags(0x00FF0301) { Mask = 0x0F00 };

            Assert.Equal(0x00FF0100u, flags.Register);
            Assert.Equal(0x0F000301u, masked.Register);
        }

        /// <summary> Starts a fast flash test after a pre-measure that found the adapter. </summary>
        private static FT01FlashTestBoard StartedFlashTest(Bench<IbBoards> bench, IbBoard board)
        {
            // These are the values of the ready row of the pre-measure theory, so the pre-measure
            // sees a ready object.
            board.Reported[0x801F] = (byte)0;
            board.Reported[0x0002] = 0.1f;
            board.Reported[0x0003] = 0.2f;
            var ft = bench.Join(new FT01FlashTestBoard(), new FT01FlashTestBoardSerialController());
            var fast = ft.GetAllTestParameters().First(x => x.MeasureType == MeasureType.FlashTestFast);

            ft.SetEvent(Event.StartPreMeasure, fast);
            // The pre-measure status is polled once before Start is sent.
            ft.GetStatusInfo();
            ft.SetEvent(Event.Start, fast);
            // After the start, 0x801F is removed, so later polls no longer find the value the
            // pre-measure read.
            board.Reported.Remove(0x801F);
            return ft;
        }

        [Fact]
        public void AFlashTestRunWithTheAdapterIsStoppedWhenAPollNoLongerReportsTheAdapter()
        {
            var board = Board();
            using var bench = new Bench<IbBoards>(new IbBoards(board));
            var ft = StartedFlashTest(bench, board);
            // The first poll sees 0x401D at 1 and 0x4009 at 2. Then 0x4009 disappears, and the
            // second poll must still report Measure while the last event sent is 0x7001.
            board.Reported[0x401D] = (byte)1;
            board.Reported[0x4009] = (byte)2;
            ft.GetStatusInfo();
            board.Reported.Remove(0x4009);
            var during = ft.GetStatusInfo();

            Assert.Equal(MeterState.Measure, during.MeterState);
            Assert.Equal(0x7001, board.Events.Last().Key);
        }

        [Fact]
        public void AFlashTestReportedCompletedBeforeAnyReadingCannotBeJudged()
        {
            var board = Board();
            using var bench = new Bench<IbBoards>(new IbBoards(board));
            var ft = StartedFlashTest(bench, board);
            // 0x401D at 2 on the very first poll after the start, before any reading was taken, is
            // expected to mark the result Indefinable.
            board.Reported[0x401D] = (byte)2;
            var done = ft.GetStatusInfo();

            Assert.True(ResultsFlags.Indefinable.Is(done.Measure.Results));
        }

        [Fact]
        public void TheVirtualBoardAnswersFromItsVirtualContainer()
        {
            // Without a bench, VirtualModule makes every answer come from the board's virtual
            // container.
            var ft = new FT01FlashTestBoard { Realizer = new FT01FlashTestBoardSerialController() };
            ft.VirtualModule = true;

            var fast = ft.GetAllTestParameters().First(x => x.MeasureType == MeasureType.FlashTestFast);
            ft.SetEvent(Event.StartPreMeasure, fast);
            var measurements = ft.GetMeasurments();
            var before = ft.GetStatusInfo();
            ft.SetEvent(Event.Start, fast);
            var during = ft.GetStatusInfo();

            // After the pre-measure event, the virtual container's generic test state reads 1.
            Assert.Equal((byte)1, measurements.ContainerResults[Telbetor.Devices.ElvaLix.Containers.IdValueEnum.GENERIC_TEST_STATE]);
            Assert.Equal((MeterState.PreMeasure, true), (before.MeterState, Status.FlagReady.Is(before.Flags)));
            var measure = Assert.IsType<FlashTestFastMeasure>(during.Measure);
            // Rounding to six decimals keeps binary rounding noise in Ihv and Ic out of the
            // comparison with 0.008 and 0.002.
            Assert.Equal((MeterState.Measure, 0.008, 0.002), (during.MeterState, Math.Round(measure.Ihv.Value, 6), Math.Round(measure.Ic.Value, 6)));
        }
    }
}
