/*
 * Checks, one rule at a time, the pieces the PQM jobs are built from: the CRC helpers against an
 * independent CRC computed by the analyser object, ConfigurationPoint decoding and encoding across
 * frame revisions, harmonic table sizes per revision, Status decoding of bit fields and values
 * from a frame built by StatusFrame, and the handling of refused and corrupted answers. The
 * checksum, point, status and UID tests build or decode frames directly; the harmonic, PIN and
 * retry tests go through a Bench line.
 */
using System.Text;
using Stubs.Devices.PQM;
using Telbetor.Devices.Communication.Exceptions;
using Telbetor.Devices.Products.Communication.PQM;
using Telbetor.Devices.Products.Communication.PQM.Containers;
using Telbetor.Devices.Products.Communication.PQM.Enums;
using Telbetor.Devices.Products.Communication.PQM.Families.PQM750;
using Xunit;
using Pqm707 = Telbetor.Devices.Products.Major.PQM.PQM707.PQM707;

namespace Telbetor.Tests.PQM
{
    /// <summary>
    /// The rules the PQM jobs rest on: the frame checksum, the configuration point layout of each
    /// revision, the decoding of the harmonic tables and of the status, and the answer checks.
    /// </summary>
    public class PqmRuleTests
    {
        /// <summary>
        /// The cases cover the nine-character check input, a five-byte frame and a single byte.
        /// </summary>
        [Theory]
        [InlineData("313233343536373839")]
        [InlineData("0600014100")]
        [InlineData("FF")]
        public void TheChecksumIsTheModbusCrcHighByteFirstOrLowByteFirst(string hex)
        {
            // Every two hex characters become one byte, so "FF" gives the single byte 0xFF.
            var data = Enumerable.Range(0, hex.Length / 2).Select(i => Convert.ToByte(hex.Substring(2 * i, 2), 16)).ToArray();
            var crc = Pqm707Analyser.Crc(data, data.Length);

            // Two zero bytes are appended as room for the checksum; AppendCrc stores the CRC high
            // byte first there and AppendCrcMsb low byte first.
            var high = PQMStandardCrcHelper.AppendCrc(data.Concat(new byte[2]).ToArray());
            var low = PQMStandardCrcHelper.AppendCrcMsb(data.Concat(new byte[2]).ToArray());

            Assert.Equal(data.Concat(new[] { (byte)(crc >> 8), (byte)crc }), high);
            Assert.Equal(data.Concat(new[] { (byte)crc, (byte)(crc >> 8) }), low);
            Assert.True(PQMStandardCrcHelper.DataCorrect(high, data.Length) && PQMStandardCrcHelper.DataCorrectMsb(low, data.Length));
            // Flipping the lowest bit of the first data byte must make the check fail.
            high[0] ^= 1;
            Assert.False(PQMStandardCrcHelper.DataCorrect(high, data.Length));
            // 0x4B37 is the well-known CRC-16/MODBUS check value for the ASCII string 123456789.
            Assert.Equal(0x4B37, PQMStandardCrcHelper.ComputeCrc(Encoding.ASCII.GetBytes("123456789")));
        }

        /// <summary>
        /// Revisions 1 to 3 and 5 to 9 are covered, revision 6 also with FXA as the N clamp; the
        /// frame codes 1 and 5 decode as 60 Hz and Wye, and clamp codes 3, 2, 4 as C5, C4, C6.
        /// </summary>
        [Theory]
        [InlineData(1)]
        [InlineData(2)]
        [InlineData(3)]
        [InlineData(5)]
        [InlineData(6)]
        [InlineData(6, ClampsTypeEnum.FXA)]
        [InlineData(7)]
        [InlineData(8)]
        [InlineData(9)]
        public void AConfigurationPointIsReadAndWrittenInTheLayoutOfItsRevision(int revision, ClampsTypeEnum clampsN = ClampsTypeEnum.F1)
        {
            var point = new ConfigurationPoint(Pqm707Analyser.PointFrame(revision, 2, "NORTH", 400, 1, 5, new byte[] { 3, 2, 4, (byte)clampsN }, true, 40));

            // The frame says 40 harmonics, but revisions 1 and 2 still read Count50; only from
            // revision 3 is the stored count used.
            Assert.Equal(((ConfigurationFrameRevisionEnum)revision, (byte)2, 400f, FrequencyTypeEnum._60Hz, Mains.Wye, true, revision >= 3 ? HarmonicCountEnum.Count40 : HarmonicCountEnum.Count50),
                (point.FrameRevision, point.PointNumber, point.Voltage, point.Frequency, point.MainsType, point.VoltageNPe, point.HarmonicCount));
            Assert.Equal((ClampsTypeEnum.C5, ClampsTypeEnum.C4, ClampsTypeEnum.C6, clampsN), (point.ClampsTypeI1, point.ClampsTypeI2, point.ClampsTypeI3, point.ClampsTypeIN));
            Assert.Equal("NORTH", Encoding.ASCII.GetString(point.PointName).TrimEnd('\0'));

            (point.Voltage, point.Frequency, point.MainsType, point.ClampsTypeI1, point.VoltageNPe, point.HarmonicCount) = (110, FrequencyTypeEnum._50Hz, Mains.WyeAron, ClampsTypeEnum.C7, false, HarmonicCountEnum.Count65);

            // An Aron layout is kept two types lower with no I2 and IN clamps.
            var buffer = point.GetBuffer();
            // The expected frame holds voltage 110, frequency code 0 for 50 Hz, the N-PE flag
            // cleared and count 65 in every revision, even in those that read the count back as
            // 50.
            Assert.Equal(Pqm707Analyser.PointFrame(revision, 2, "NORTH", 110, 0, 5, new byte[] { 5, 0, 4, 0 }, false, 65), buffer);
            // Decoding the written buffer gives WyeAron again, closing the round trip.
            Assert.Equal(Mains.WyeAron, new ConfigurationPoint(buffer).MainsType);
        }

        [Theory]
        [InlineData(5, HarmonicCountEnum.Count40, 40)]
        [InlineData(1, HarmonicCountEnum.Count40, 50)]
        public void EveryHarmonicTableIsDecodedFromItsBlockWithTheCountTheRevisionAllows(int revision, HarmonicCountEnum count, int expected)
        {
            // The analyser is built with the revision under test, which its configuration point
            // then carries.
            using (var line = new Bench<Pqm707Analyser>(new Pqm707Analyser(revision)))
            {
                var pqm = line.JoinChosen(new Pqm707());
                // The point is read first, its result dropped, so the revision is known before the
                // harmonics are read; the table length depends on it.
                pqm.Realizer.GetConfigurationPoint(1);

                // Revision 5 honours the requested Count40, while revision 1 returns 50 entries
                // even though 40 were asked for.
                var result = pqm.Realizer.ReadHarmonics(PhaseConnectorsEnum.L3, count, true, true, true, true, true, true, true, true, true);

                var tables = new[] { result.HarmAmpU, result.HarmAmpI, result.HarmAngU, result.HarmAngI, result.HarmAngUI, result.HarmP, result.HarmQ, result.IharmAmpU, result.IharmAmpI };
                for (var t = 0; t < tables.Length; t++)
                {
                    Assert.Equal(expected, tables[t].Table.Length);
                    // First and last entries of each table are compared with the analyser's
                    // Harmonic helper keyed by the table's position, so two tables swapped in
                    // decoding would fail.
                    Assert.Equal((Pqm707Analyser.Harmonic(2, t, 0), Pqm707Analyser.Harmonic(2, t, expected - 1)), (tables[t].Table[0], tables[t].Table[expected - 1]));
                }
            }
        }

        [Theory]
        [InlineData(0x0001, 0x0000, "True|0|False|False|False|0|False|False|0|0|0|0")]
        [InlineData(0x0006, 0x003F, "False|3|False|False|False|0|False|False|0|0|63|0")]
        [InlineData(0x0638, 0x1C00, "False|0|True|True|True|0|True|True|0|0|0|7")]
        [InlineData(0xF9C0, 0x0415, "False|0|False|False|False|7|False|False|7|3|21|1")]
        public void TheStatusBitsAreDecoded(int flags, int gsm, string expected)
        {
            // Flag word as traced from the cases: bit 0 Power, bits 1-2 Charger, bits 3-5 Heater,
            // GpsTimesync and PllOutofsync, bits 6-8 Mode, bits 9-10 GpsPosition and TimeValid,
            // bits 11-13 GpsSignal, bits 14-15 Unused1, so 0xF9C0 gives Mode 7, GpsSignal 7 and
            // Unused1 3. In the modem word bits 0-5 are GsmState and bits 10-12 GsmCmeError, so
            // 0x0415 gives 21 and 1.
            var status = new Status(StatusFrame((ushort)flags, (ushort)gsm));

            // Joining the twelve fields into one string lets a single comparison show every field
            // at once.
            Assert.Equal(expected, string.Join("|", status.Power, status.Charger, status.Heater, status.GpsTimesync, status.PllOutofsync, status.Mode,
                status.GpsPosition, status.TimeValid, status.GpsSignal, status.Unused1, status.GsmState, status.GsmCmeError));
        }

        [Fact]
        public void TheStatusDecodesItsValuesDatesAndUnknowns()
        {
            var status = new Status(StatusFrame(0, 0));

            // FreeMemory is rounded to six places because 1234 scaled to 123.4 is not exact in
            // binary floating point.
            Assert.Equal((StateEnum.Registration, (byte?)3, 123.4, 2.5f, 21.5f, "AB1234"), (status.State, status.Point, Math.Round(status.FreeMemory.Value, 6), status.PowerVoltage.Value, status.Temperature.Value, status.SerialNumber));
            // The 0xFF bytes after the begin stamp decode as absent, so RegistrationEnd and Time
            // are null.
            Assert.Equal((new DateTime(2024, 5, 6, 7, 8, 9), (DateTime?)null, (ulong?)null), (status.RegistrationBegin.Value, status.RegistrationEnd, status.Time));
            // Coordinates are stored as integers in steps of 1e-7: 523456789 gives 52.3456789 and
            // -1 gives -0.0000001.
            Assert.Equal(52.3456789, status.PositionLongitiude.Value, 9);
            Assert.Equal(-0.0000001, status.PositionLatitude.Value, 9);
        }

        [Fact]
        public void ARefusedCommandIsAnIncorrectAnswer()
        {
            using (var line = new Bench<Pqm707Analyser>(new Pqm707Analyser()))
            {
                var pqm = line.JoinChosen(new Pqm707());
                // Before the analyser holds this PIN, the refusal surfaces as
                // AnswerIncorrectException; once the same PIN is set there, the call returns
                // without throwing.
                Assert.Throws<AnswerIncorrectException>(() => pqm.EnterPin(Encoding.ASCII.GetBytes("123")));
                line.Meter.Pin = "123";
                pqm.EnterPin(Encoding.ASCII.GetBytes("123"));
            }
        }

        [Theory]
        [InlineData(4, true)]
        [InlineData(5, false)]
        public void AnAnswerWithABrokenChecksumIsAskedForAgainFiveTimesAtMost(int broken, bool answered)
        {
            using (var line = new Bench<Pqm707Analyser>(new Pqm707Analyser()))
            {
                var pqm = line.JoinChosen(new Pqm707());
                // CorruptAnswers sets how many answers the analyser sends with a broken checksum
                // before a good one.
                line.Meter.CorruptAnswers = broken;

                // Record.Exception catches either a failed name comparison or the communication
                // exception, so the next two lines can tell them apart.
                var name = Record.Exception(() => Assert.Equal("PQM-707 v1.14.002AB1234", pqm.ObtainDeviceName()));

                Assert.Equal(answered, name == null);
                Assert.True(answered || name is AnswerIncorrectException, name?.ToString());
                // The product sends at most five requests: with 4 broken answers the fifth
                // succeeds, and with 5 broken it gives up after the fifth, so the count is 5 both
                // times.
                Assert.Equal(Math.Min(broken + 1, 5), line.Meter.Requests.Count);
            }
        }

        [Fact]
        public void AUidIsWrittenWithAsManyBytesAsItsCountDeclares()
        {
            // The private CreateWriteUIDFrame is reached through reflection and called with a
            // 16-character UID.
            var frame = (byte[])typeof(PQM750FrameBuilder).GetMethod("CreateWriteUIDFrame", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance)
                .Invoke(new PQM750FrameBuilder(), new object[] { "0123456789ABCDEF" });

            // Bytes 4 and 5 hold the declared length, low byte first.
            Assert.Equal(23, frame[4] | frame[5] << 8);
            // The payload starts at offset 13 and excludes the last two bytes; its count byte 0x10
            // equals the 16 UID characters, which must all follow it.
            Assert.Equal(new byte[] { 0x10, 0x15 }.Concat(Encoding.ASCII.GetBytes("0123456789ABCDEF")), frame.Skip(13).Take(frame.Length - 15));
        }

        /// <summary>
        /// A status answer: state 2 on point 3, 123.4 free, the supply voltage as the negative
        /// scaled form, the flag and modem words, 21.5 degrees, recording from 2024-05-06 07:08:09
        /// with no end, no time and a position.
        /// </summary>
        private static byte[] StatusFrame(ushort flags, ushort gsm)
        {
            // BinaryWriter writes little-endian with no padding, so the frame layout is just the
            // order of the Write calls, which must match the field order Status decodes.
            using (var stream = new MemoryStream())
            using (var writer = new BinaryWriter(stream))
            {
                writer.Write(new byte[] { 2, 3 });
                writer.Write((ushort)1234);
                writer.Write(7u);
                // Read back by Status as a PowerVoltage of 2.5.
                writer.Write(-250000f);
                writer.Write(flags);
                writer.Write(21.5f);
                writer.Write(gsm);
                writer.Write(Encoding.ASCII.GetBytes("AB1234"));
                writer.Write((ushort)2024);
                // Five bytes complete the begin stamp; the eleven 0xFF bytes after them decode as
                // the missing end and time.
                writer.Write(new byte[] { 5, 6, 7, 8, 9, 0xFF, 0xFF, 0xFF, 0xFF, 0xFF, 0xFF, 0xFF, 0xFF, 0xFF, 0xFF, 0xFF });
                // Longitude then latitude, as signed integers.
                writer.Write(523456789);
                writer.Write(-1);
                return stream.ToArray();
            }
        }
    }
}
