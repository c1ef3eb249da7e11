/*
 * Checks ElvaLix containers without a serial line: a statistics container fed with readings,
 * SnapShot parsing of a byte frame against a field list, and ErrorConverter's text for program
 * errors. Every reading comes from Reading, which puts the id's two bytes before the value's
 * bytes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Telbetor.Devices.ElvaLix.Containers;
using Telbetor.Devices.ElvaLix.Containers.SnapShot;
using Xunit;

namespace Telbetor.Tests.Devices
{
    /// <summary>
    /// Rules of the ElvaLix containers that the protocol test does not reach: statistics over
    /// readings, snapshots and program errors.
    /// </summary>
    [Collection("Devices")]
    public class ElvaLixContainerTests
    {
        private static MeasurementsContainer Reading(IdValueEnum id, byte[] value) =>
            new MeasurementsContainer(BitConverter.GetBytes((ushort)id).Concat(value).ToArray());

        [Fact]
        public void StatisticsCoverAllReadingsAndTheMovingWindowOnceItIsFull()
        {
            var statistics = new StatisticMeasurmentsContainer(5);
            for (var i = 1; i <= 10; i++)
            {
                statistics.Add(Reading(IdValueEnum.ID_VALUE_FLOAT_U_RMS, BitConverter.GetBytes((float)i)));
            }
            // Ten readings of 1 to 10 still leave the moving average NaN.
            Assert.True(double.IsNaN(statistics.MOVE_AVG(IdValueEnum.ID_VALUE_FLOAT_U_RMS)));

            statistics.Add(Reading(IdValueEnum.ID_VALUE_FLOAT_U_RMS, BitConverter.GetBytes(11f)));
            statistics.Add(Reading(IdValueEnum.ID_VALUE_FLOAT_U_RMS, BitConverter.GetBytes(12f)));

            // The window is ten readings, so after twelve readings it holds 3 to 12.
            Assert.Equal(10, statistics.WindowSize);
            // Over 1 to 12 the mean is 78 / 12 = 6.5. The squared deviations sum to 143, and 143 /
            // 11 = 13 gives the expected deviation. CV is that deviation as a percentage of the
            // mean.
            Assert.Equal(6.5, statistics.AVG(IdValueEnum.ID_VALUE_FLOAT_U_RMS), 9);
            Assert.Equal(Math.Sqrt(13), statistics.STD_DEV(IdValueEnum.ID_VALUE_FLOAT_U_RMS), 9);
            Assert.Equal(Math.Sqrt(13) / 6.5 * 100, statistics.CV(IdValueEnum.ID_VALUE_FLOAT_U_RMS), 9);
            // For 3 to 12 the mean is 75 / 10 = 7.5 and the squared deviations sum to 82.5, so
            // sqrt(110 / 12) equals sqrt(82.5 / 9).
            Assert.Equal(7.5, statistics.MOVE_AVG(IdValueEnum.ID_VALUE_FLOAT_U_RMS), 9);
            Assert.Equal(Math.Sqrt(110 / 12.0), statistics.MOVE_STD_DEV(IdValueEnum.ID_VALUE_FLOAT_U_RMS), 9);
            Assert.Equal(Math.Sqrt(110 / 12.0) / 7.5 * 100, statistics.MOVE_CV(IdValueEnum.ID_VALUE_FLOAT_U_RMS), 9);
            // TakeAll returns all twelve readings, not only the window, and an id with no readings
            // averages to NaN.
            Assert.Equal(12, statistics.TakeAll().Count);
            Assert.True(double.IsNaN(statistics.AVG(IdValueEnum.ID_VALUE_FLOAT_I_RMS)));
            Assert.True(double.IsNaN(statistics.AVG(IdValueEnum.ID_VALUE_UINT8_STATE)));
        }

        [Fact]
        public void SnapshotFieldsAreReadAtTheirCumulativeOffsets()
        {
            // Field sizes are 1, 2 and 7, and each ParseFunc gets the whole frame and its own
            // field's offset.
            var structure = new List<SnapShotFieldDefinitionHelper>
            {
                new SnapShotFieldDefinitionHelper { Name = "version", Size = 1, ParseFunc = (b, o) => b[o] },
                new SnapShotFieldDefinitionHelper { Name = "relays", Size = 2, ParseFunc = (b, o) => SnapShot.ParseFlags(b.Skip(o).Take(2).ToArray(), new[] { "K1", "K2", "K3", "K4", "K5", "K6", "K7", "K8", "K9" }) },
                new SnapShotFieldDefinitionHelper { Name = "point", Size = 7, ParseFunc = (b, o) => SnapShot.ParseStructData(b.Skip(o).Take(7).ToArray(),
                    new List<SnapShotStructsData> { new SnapShotStructsData("u", IdVarEnum.ID_VAR_FLOAT), new SnapShotStructsData("n", IdVarEnum.ID_VAR_UINT16), new SnapShotStructsData("s", IdVarEnum.ID_VAR_UINT8) }) }
            };
            var frame = new byte[] { 1, 0x05, 0x01 }.Concat(BitConverter.GetBytes(2.5f)).Concat(BitConverter.GetBytes((ushort)300)).Concat(new byte[] { 9 }).ToArray();

            var entries = SnapShot.ParseData(structure, frame, 3);

            // Offsets add up the earlier sizes: 0, then 0 + 1, then 1 + 2.
            Assert.Equal(new object[] { 0, 1, 3 }, entries.Select(e => e.Offset));
            Assert.Equal((byte)1, entries[0].Value);
            // Flags run low bit first over the two bytes: 0x05 sets K1 and K3, and 0x01 in the
            // second byte sets K9.
            Assert.Equal(new[] { "K1 is set", "K2 is unset", "K3 is set", "K4 is unset", "K5 is unset", "K6 is unset", "K7 is unset", "K8 is unset", "K9 is set" }, entries[1].Value);
            Assert.Equal(new[] { "u = 2.5", "n = 300", "s = 9" }, entries[2].Value);
            // A third argument of 4, or a frame cut to three bytes, is rejected with
            // ArgumentException.
            Assert.Throws<ArgumentException>(() => SnapShot.ParseData(structure, frame, 4));
            Assert.Throws<ArgumentException>(() => SnapShot.ParseData(structure, frame.Take(3).ToArray(), 3));
        }

        [Theory]
        [InlineData(0x00030015u, true, "[MB] [ErrorProgram] 196629")]
        [InlineData(0x00030015u, false, "[MB] [ErrorProgram]: file 3, line 21")]
        [InlineData(0xFFFF0002u, false, "[MB] [ErrorSmsContainers]: file 65535, line 2")]
        public void ProgramErrorIsReportedAsValueOrAsFileAndLine(uint programError, bool onlyValue, string expected)
        {
            var container = Reading(IdValueEnum.ID_VALUE_UINT32_PROGRAM_ERROR, BitConverter.GetBytes(programError));

            Assert.Equal(new[] { expected }, ErrorConverter.ConvertErrors("MB", container, onlyValue));
        }
    }
}
