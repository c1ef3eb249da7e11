/*
 * Tests the PVM-1530 controller over a simulated IbMeter with a measuring board under key 3 and a
 * charger board under key 2. Pvm1530 builds the meter and joins the product, and States fills the
 * values each poll reads from both boards. The tests check identification from both boards, polled
 * measurements and states, a measurement series fetched in chunks, a calibration check,
 * calibration dates, coefficients and CRC, and factory tests.
 */
using Stubs.Devices.FamiliesB;
using Telbetor.Devices;
using Telbetor.Devices.ElvaLix.Containers;
using Telbetor.Devices.Products.Communication.Eeprom.Families.PVM1530.MeasBoard.Enums;
using Telbetor.Devices.Products.Major.PVM.PVM1530;
using Xunit;

namespace Telbetor.Tests.FamiliesB
{
    public class Pvm1530Tests
    {
        private const byte MeasBoard = 3, ChargerBoard = 2;

        /// <summary>
        /// Both identifications default to the same string, so the boards agree. A null charger
        /// identification leaves board 2 unregistered, which the theory pairs with a virtual
        /// charger. The charger's virtual flag is set on product.Realizer before that Realizer is
        /// passed to Join.
        /// </summary>
        private static Bench<IbMeter> Pvm1530(out PVM1530 pvm, string measBoard = "PV00011050PVM1530 2507", string chargerBoard = "PV00011050PVM1530 2507", bool virtualCharger = false)
        {
            var meter = new IbMeter();
            meter.Boards[MeasBoard] = new IbMeter.Board { Identification = measBoard };
            if (chargerBoard != null)
            {
                meter.Boards[ChargerBoard] = new IbMeter.Board { Identification = chargerBoard };
            }
            var bench = new Bench<IbMeter>(meter);
            var product = new PVM1530();
            product.Controller = new PVM1530SerialController();
            product.Realizer.ChargerUsbBoard.VirtualModule = virtualCharger;
            pvm = bench.Join(product, product.Realizer);
            return bench;
        }

        /// <summary>
        /// Both boards are asked; boards with different firmware, or one in its bootloader, make the
        /// meter one to update; a virtual charger board is not asked at all.
        /// </summary>
        [Theory]
        [InlineData("PV00011050PVM1530 2507", "PV00011050PVM1530 2507", false, "PV0001")]
        [InlineData("PV00011050PVM1530 2507", "PV00011040PVM1530 2507", false, "UPDATE")]
        [InlineData("PV00011050PVM1530 2507", "PV0001105BPVM1530 2507", false, "UPDATE")]
        [InlineData("PV00011050PVM1530 2507", null, true, "PV0001")]
        public void ThePvm1530IsIdentifiedFromBothBoards(string measBoard, string chargerBoard, bool virtualCharger, string serialNumber)
        {
            using var bench = Pvm1530(out var pvm, measBoard, chargerBoard, virtualCharger);

            var test = pvm.TestOpenedController();
            var found = pvm.ObtainDeviceDiscoveryParameters();

            Assert.True(test.TestResult, test.TestMessage);
            Assert.Equal(("PVM-1530", serialNumber), (found.DeviceName, found.SerialNumber));
            // Worked example: charger firmware 1040 or 105B against 1050 reports serial UPDATE
            // with version x.xx. Matching boards report PV0001 and 1.05.
            Assert.Equal(serialNumber == "UPDATE" ? "x.xx" : "1.05", found.SoftwareVersion);
        }

        /// <summary>
        /// The states every poll of the PVM-1530 reads from its two boards.
        /// </summary>
        private static void States(IbMeter meter, byte measState)
        {
            var meas = meter.Boards[MeasBoard];
            // The measuring state differs per test: 0 for the plain poll, 2 to offer a finished
            // series and 1 to drop it again.
            meas.Put((ushort)IdValueEnum.ID_VALUE_UINT8_MEAS_STATE, measState);
            meas.Put((ushort)IdValueEnum.ID_VALUE_UINT8_STATE_AUTOZERO_ON, 1);
            meas.Put((ushort)IdValueEnum.ID_VALUE_UINT8_STATE_KEY_STOP, 0);
            var charger = meter.Boards[ChargerBoard];
            charger.Put((ushort)IdValueEnum.ID_VALUE_INT8_PERCENTAGE_STATE_OF_CHARGE, 85);
            charger.Put((ushort)IdValueEnum.ID_VALUE_UINT8_STATE_KEY_POWER, 1);
            charger.Put((ushort)IdValueEnum.ID_VALUE_UINT8_CHARGING_STATUS, 2);
        }

        [Fact]
        public void ThePvm1530CollectsTheMeasurementsAndStatesOfBothBoards()
        {
            using var bench = Pvm1530(out var pvm);
            States(bench.Meter, 0);
            bench.Meter.Boards[MeasBoard].Put((ushort)IdValueEnum.ID_VALUE_FLOAT_U_AVG, 812.5f);
            bench.Meter.Boards[MeasBoard].Put((ushort)IdValueEnum.ID_VALUE_ERROR_ADJ_MODE, 0);
            bench.Meter.Boards[ChargerBoard].Put((ushort)IdValueEnum.ID_VALUE_FLOAT_U_BAT_UBAT, 7.4f);

            pvm.GetMeasurements();

            // The battery voltage is rounded to three places because 7.4f widened to double is not
            // exactly 7.4.
            Assert.Equal((812.5, 7.4, 85.0), (pvm.GetDoubleValue(IdValueEnum.ID_VALUE_FLOAT_U_AVG),
                Math.Round(pvm.GetDoubleValue(IdValueEnum.ID_VALUE_FLOAT_U_BAT_UBAT), 3), pvm.GetDoubleValue(IdValueEnum.ID_VALUE_INT8_PERCENTAGE_STATE_OF_CHARGE)));
            Assert.Equal((1, true, false, 2), ((int)pvm.PowerKeyState, pvm.IsRAutozero, pvm.IsStopKeyPressed, (int)pvm.BatteryState));
            // ERROR_ADJ_MODE placed on the board must show up as the single recorded error, whose
            // last word is its name.
            Assert.Equal("ID_VALUE_ERROR_ADJ_MODE", pvm.Realizer.Errors.Single().Split(' ').Last());
        }

        /// <summary>
        /// A completed measurement (an I-U curve) is fetched once, in chunks of the board's buffer,
        /// column by column; it is dropped when the next measurement starts.
        /// </summary>
        [Fact]
        public void ACompletedMeasurementSeriesIsFetchedOnce()
        {
            using var bench = Pvm1530(out var pvm);
            var meas = bench.Meter.Boards[MeasBoard];
            States(bench.Meter, 2);
            // Two columns of six values with a buffer size of 16 must cost four requests whose
            // seventh byte is 'g', meaning two chunks per column. The second poll must add none.
            meas.Put((ushort)IdValueEnum.ID_VALUE_UINT16_ARRAY_LENGTH, (ushort)6);
            meas.Put((ushort)IdValueEnum.ID_VALUE_UINT16_ARRAY_BUFFER_SIZE, (ushort)16);
            meas.Put((ushort)IdValueEnum.ID_VALUE_UINT8_ARRAY_ID_VAR, 0);
            meas.Put((ushort)IdValueEnum.ID_VALUE_UINT8_ARRAY_COLUMN_COUNT, 2);
            meas.Series[1] = new[] { 0f, 100f, 200f, 300f, 400f, 500f };
            meas.Series[2] = new[] { 9.5f, 9.4f, 9.2f, 8.6f, 6.1f, 0f };

            pvm.GetMeasurements();
            pvm.GetMeasurements();
            var fetched = pvm.GetDoubleArrayValues();
            var requests = bench.Meter.Requests.Count(r => r[6] == 'g');
            // Moving the state to 1 starts a new measurement, and the next poll must leave
            // GetDoubleArrayValues empty.
            States(bench.Meter, 1);
            pvm.GetMeasurements();

            Assert.Equal(new[] { 0.0, 100, 200, 300, 400, 500 }, fetched[0]);
            Assert.Equal(new[] { 9.5, 9.4, 9.2, 8.6, 6.1, 0 }, fetched[1].Select(v => Math.Round(v, 3)));
            Assert.Equal(4, requests);
            Assert.Empty(pvm.GetDoubleArrayValues());
        }

        /// <summary>
        /// A calibration check puts the board in the measurement of the range and reads its average
        /// and RMS back, each as what it is.
        /// </summary>
        [Fact]
        public void ACalibrationCheckGivesTheAverageOfTheRange()
        {
            using var bench = Pvm1530(out var pvm);
            var meas = bench.Meter.Boards[MeasBoard];
            meas.Put((ushort)IdValueEnum.ID_VALUE_FLOAT_U_AVG, 229.5f);
            meas.Put((ushort)IdValueEnum.ID_VALUE_FLOAT_U_RMS, 230.1f);

            // CheckMeasure returns only the average, 229.5, while CheckMeasureRmsAvg returns both
            // 229.5 and 230.1. The last order sent must name the range in its fourth byte.
            pvm.CheckMeasure((byte)Ranges.RANGE_U_PV_0, out var average);
            var both = pvm.Realizer.MeasBoard.Realizer.CheckMeasureRmsAvg(Ranges.RANGE_U_PV_0);

            Assert.Equal((229.5f, 229.5f, 230.1f), (average, both.Avg, both.Rms));
            Assert.Equal(new byte[] { (byte)'E', 0x19, 0x70, (byte)Ranges.RANGE_U_PV_0 }, meas.Orders.Last());
        }

        [Fact]
        public void ThePvm1530KeepsItsCalibrationDatesAndCoefficients()
        {
            using var bench = Pvm1530(out var pvm);
            var meas = bench.Meter.Boards[MeasBoard];

            pvm.SetLastCalibrationDateTime(new DateTime(2024, 3, 7));
            pvm.SetNextCalibrationDateTime(new DateTime(2025, 3, 7));
            // Worked example: 1.0625 under U_INPUT_DCP_DCM_1_A lands as a float at byte 8.
            // UpdateCrc stores the CRC of the first 510 bytes at 510 and returns that one value.
            pvm.WriteDeviceParameterIntoMemory(1.0625, "U_INPUT_DCP_DCM_1_A", DeviceParameterValueType.Single);
            pvm.UpdateCrc(out var crcs);

            var dates = pvm.GetCalibrationTime();
            Assert.Equal((new DateTime(2024, 3, 7), new DateTime(2025, 3, 7)), (dates.LastCalibration, dates.NextCalibration));
            Assert.Equal((1.0625f, 1.0625), (BitConverter.ToSingle(meas.Memory, 8), pvm.ReadDeviceParameterFromMemory("U_INPUT_DCP_DCM_1_A", DeviceParameterValueType.Single)));
            Assert.Equal(Stubs.Devices.Devices.Crc16.Compute(meas.Memory, 0, 510), BitConverter.ToUInt16(meas.Memory, 510));
            Assert.Equal(BitConverter.ToUInt16(meas.Memory, 510), crcs.Single().Item2);
        }

        /// <summary>
        /// A factory test passes only when the board answers for that test with a nonzero state.
        /// </summary>
        [Theory]
        [InlineData(3, 1, true)]
        [InlineData(4, 1, false)]
        public void AFactoryTestPassesOnlyWhenTheBoardConfirmsThatTest(byte index, byte state, bool passed)
        {
            // The board must report the asked test index, 3, together with a nonzero state. Index
            // 4 fails even with state 1.
            using var bench = Pvm1530(out var pvm);
            bench.Meter.Boards[MeasBoard].Put((ushort)IdValueEnum.ID_VALUE_UINT8_TEMPORARY_INDEX, index);
            bench.Meter.Boards[MeasBoard].Put((ushort)IdValueEnum.ID_VALUE_UINT8_TEMPORARY_STATE, state);

            Assert.Equal(passed, pvm.Realizer.MeasBoard.CheckFactoryTest(3));
        }
    }
}
