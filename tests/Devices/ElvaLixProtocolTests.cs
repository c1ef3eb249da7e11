/*
 * Runs MIC-2511 serial controllers against a Bench wrapping an ElvaLixMeter, whose Boards hold
 * each board's identification, answer records and received events by bus address. Meter seeds the
 * boards and builds the bench. A test then either attaches a whole-meter MIC2511SerialController
 * for discovery, or opens one measuring-board controller through Board to read measurements, send
 * events and set states. Assertions check both what the controller returns and what the boards
 * recorded.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Stubs.Devices.Devices;
using Telbetor.Devices.Communication.Exceptions;
using Telbetor.Devices.ElvaLix.Containers;
using Telbetor.Devices.Products.Major.MIC.MIC2511;
using Telbetor.Devices.Products.Major.MIC.MIC2511.MeasBoard;
using Xunit;

namespace Telbetor.Tests.Devices
{
    /// <summary>
    /// The ElvaLix protocol as the MIC-2511 boards speak it: meter or board controller -> ElvaLix
    /// communication -> frame builder -> serial port -> socat line -> stand-in boards.
    /// </summary>
    [Collection("Devices")]
    public class ElvaLixProtocolTests
    {
        /// <summary>
        /// Bus addresses that the boards are registered under in the meter's Boards.
        /// </summary>
        private const byte ChargerBoard = 0x02;
        private const byte MeasuringBoard = 0x03;

        private static Bench<ElvaLixMeter> Meter(params (byte Address, string Identification)[] boards)
        {
            var meter = new ElvaLixMeter();
            foreach (var board in boards)
            {
                meter.Boards[board.Address] = new ElvaLixMeter.Board { Identification = board.Identification };
            }
            return new Bench<ElvaLixMeter>(meter);
        }

        /// <summary>
        /// Opens the measuring board's controller on the bench port itself rather than through
        /// Attach, so each test using it calls CloseAccess(null) before the bench is disposed.
        /// </summary>
        private static MIC2511MeasBoardSerialController Board(Bench<ElvaLixMeter> bench)
        {
            var board = new MIC2511MeasBoard();
            board.ApplySettings();
            board.Realizer.SerialPort.PortName = bench.Port;
            Assert.True(board.Realizer.InitializeSerialPort());
            return board.Realizer;
        }

        [Fact]
        public void MeterOfTwoBoardsIsRecognisedAsOneDevice()
        {
            // Both boards share one identification, from which discovery reports serial AB1234 and
            // version 1.05.
            using (var bench = Meter((MeasuringBoard, "AB1234105UMIC25112106.."), (ChargerBoard, "AB1234105UMIC25112106..")))
            {
                var controller = bench.Attach(new MIC2511SerialController(), apply: true);

                var test = controller.TestOpenedController();
                var found = controller.ObtainDeviceDiscoveryParameters();

                Assert.True(test.TestResult, test.TestMessage);
                // TestMessage is expected to end with the device name and serial.
                Assert.EndsWith(" MIC-2511, AB1234", test.TestMessage);
                Assert.Equal(("MIC-2511", "AB1234", "1.05", true), (found.DeviceName, found.SerialNumber, found.SoftwareVersion, found.OperationResult));
            }
        }

        /// <summary>
        /// In the first row the measuring board differs from a normal identification in one letter,
        /// and in the second the charger differs in one version digit. Both rows report serial
        /// UPDATE and version x.xx yet pass, while a meter lacking the charger keeps AB1234 and
        /// 1.05 but fails discovery and the opened test.
        /// </summary>
        [Theory]
        [InlineData("AB1234105BMIC25112106..", "AB1234105UMIC25112106..", "UPDATE", true)]
        [InlineData("AB1234105UMIC25112106..", "AB1234104UMIC25112106..", "UPDATE", true)]
        [InlineData("AB1234105UMIC25112106..", null, "AB1234", false)]
        public void BoardsInBootloaderOrOfDifferentVersionsMarkTheMeterForUpdate(string measuring, string charger, string serial, bool ok)
        {
            using (var bench = Meter((MeasuringBoard, measuring)))
            {
                // A null charger leaves its address without a board.
                if (charger != null)
                {
                    bench.Meter.Boards[ChargerBoard] = new ElvaLixMeter.Board { Identification = charger };
                }
                var controller = bench.Attach(new MIC2511SerialController(), apply: true);

                var found = controller.ObtainDeviceDiscoveryParameters();

                Assert.Equal(("MIC-2511", serial, ok), (found.DeviceName, found.SerialNumber, found.OperationResult));
                Assert.Equal(serial == "UPDATE" ? "x.xx" : "1.05", found.SoftwareVersion);
                Assert.Equal(ok, controller.TestOpenedController().TestResult);
            }
        }

        [Fact]
        public void MeasurementsEventsAndStatesGoThroughTheBoard()
        {
            using (var bench = Meter((MeasuringBoard, "AB1234105UMIC25112106..")))
            {
                // Records maps each ushort id to the raw bytes the board answers with, sized to
                // the id's type.
                var records = bench.Meter.Boards[MeasuringBoard].Records;
                records[(ushort)IdValueEnum.ID_VALUE_FLOAT_U_RMS] = BitConverter.GetBytes(230.5f);
                records[(ushort)IdValueEnum.ID_VALUE_UINT32_MS_TIME_OF_METER_WORKING] = BitConverter.GetBytes(123456u);
                records[(ushort)IdValueEnum.ID_VALUE_UINT8_STATE] = new byte[] { 1 };
                records[(ushort)IdValueEnum.ID_VALUE_UINT16_SUBSTATE] = BitConverter.GetBytes((ushort)0x1234);
                records[(ushort)IdValueEnum.ID_VALUE_ERROR_ADJ_MODE] = new byte[] { 0 };
                records[(ushort)IdValueEnum.ID_VALUE_ERROR_I2C] = new byte[] { 3 };
                records[(ushort)IdValueEnum.ID_VALUE_UINT32_PROGRAM_ERROR] = BitConverter.GetBytes(0x00030015u);
                records[(ushort)IdValueEnum.ID_VALUE_MEASURE_TYPE_RISO] = new byte[] { 1 };
                var board = Board(bench);

                var measured = board.GetMeasurmentsContainer();
                // The seeded values come back through typed accessors, where State and SubState
                // are nullable.
                Assert.Equal((230.5f, 123456u, (byte?)1, (ushort?)0x1234, 0x00030015u), (measured.GetValue<float>(IdValueEnum.ID_VALUE_FLOAT_U_RMS), measured.TimeOfMeterWorking.Value, measured.State, measured.SubState, measured.ErrorProgram.Value));
                Assert.Equal(IdValueEnum.ID_VALUE_MEASURE_TYPE_RISO, measured.MeasureTypes.Single());
                Assert.True(board.CheckCalibrationMode());
                // The three errors are sorted before comparing, I2C first and the program error
                // last, so their returned order does not matter.
                Assert.Equal(new[] { "[MB] ID_VALUE_ERROR_I2C 3", "[MB] ID_VALUE_ERROR_ADJ_MODE", "[MB] [ErrorProgram]: file 3, line 21" },
                    ErrorConverter.ConvertErrors("MB", measured, false).OrderByDescending(e => e.Contains("I2C")).ThenBy(e => e.Contains("Program")));
                // IsErrors turns the same reading into an AnswerIncorrectException whose message
                // names the adjustment-mode error.
                var error = Assert.IsType<AnswerIncorrectException>(Record.Exception(() => board.SerialCommunication.IsErrors(measured)));
                Assert.Contains("Device is not in Adjustment Mode", error.Message);

                // Events reach the board in send order, so its Events list holds the reset at
                // index 0 and the start at index 1.
                board.SetEvent(new EventContainer(Tuple.Create(IdValueEventEnum.RESET_ERRORS, (object)(byte)0)));
                board.SetEvent(new EventContainer(Tuple.Create(IdValueEventEnum.START, (object)(byte)1),
                    Tuple.Create(IdValueMeasureTypeEnum.RX, (object)(byte)1),
                    new List<Tuple<IdValueEventParameterEnum, object>> { Tuple.Create(IdValueEventParameterEnum.UINT16_POINTS_NO, (object)(ushort)500) }));
                // Sets state 9; afterwards only 9, not 8, reads as set.
                board.SerialCommunication.SetState(9, true);

                // After the reset event, the next reading is expected to carry no ErrorsCount.
                Assert.Null(board.GetMeasurmentsContainer().ErrorsCount);
                // RESET_ERRORS arrives as 04-70-00. The ten-byte START event contains the records
                // 00-70-01, 04-80-01 and 02-20-F4-01, where F4-01 is 500 (0x01F4) low byte first.
                Assert.Equal(new byte[] { 0x04, 0x70, 0 }, bench.Meter.Boards[MeasuringBoard].Events[0]);
                var start = bench.Meter.Boards[MeasuringBoard].Events[1];
                Assert.Equal(10, start.Length);
                Assert.All(new[] { "00-70-01", "04-80-01", "02-20-F4-01" }, record => Assert.Contains(record, BitConverter.ToString(start)));
                Assert.True(board.SerialCommunication.CheckState(9));
                Assert.False(board.SerialCommunication.CheckState(8));
                board.CloseAccess(null);
            }
        }

        [Fact]
        public void WorkingTimeGoingBackIsReportedOnceAsModuleReset()
        {
            using (var bench = Meter((MeasuringBoard, "AB1234105UMIC25112106..")))
            {
                var records = bench.Meter.Boards[MeasuringBoard].Records;
                // The first reading sees 90000 ms of working time, and the seeded time then drops
                // to 200.
                records[(ushort)IdValueEnum.ID_VALUE_UINT32_MS_TIME_OF_METER_WORKING] = BitConverter.GetBytes(90000u);
                var board = Board(bench);
                board.GetMeasurmentsContainer();
                records[(ushort)IdValueEnum.ID_VALUE_UINT32_MS_TIME_OF_METER_WORKING] = BitConverter.GetBytes(200u);

                // The drop raises DeviceModulResetException once, and the next read of the same
                // 200 is accepted.
                Assert.Throws<DeviceModulResetException>(() => board.GetMeasurmentsContainer());
                Assert.Equal(200u, board.GetMeasurmentsContainer().TimeOfMeterWorking);
                board.CloseAccess(null);
            }
        }

        [Fact]
        public void OrderTheBoardRefusesBecomesCommandRefused()
        {
            using (var bench = Meter((MeasuringBoard, "AB1234105UMIC25112106..")))
            {
                var board = Board(bench);

                // The board's refusal of SetRxGenerator surfaces as CommandRefusedException, and
                // the port is still closed afterwards.
                Assert.IsType<CommandRefusedException>(Record.Exception(() => board.SerialCommunication.SetRxGenerator()));
                board.CloseAccess(null);
            }
        }
    }
}
