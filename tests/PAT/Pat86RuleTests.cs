using Stubs.Devices.PAT;
using Telbetor.Devices.Communication.Exceptions;
using Telbetor.Devices.Products.Communication.Eeprom.Families.PAT.Enums;
using Telbetor.Devices.Products.Communication.Eeprom.Families.PAT.MeasureContainers;
using Telbetor.Devices.Products.Communication.Eeprom.Families.PAT.PAT86;
using Telbetor.Devices.Products.Communication.Eeprom.Families.PAT.PAT86.Containers;
using Telbetor.Devices.Products.Communication.Eeprom.Families.PAT.PAT86.Enums;
using Telbetor.Devices.Products.Communication.Eeprom.Families.PAT.PAT86.Upgrade;
using Xunit;
using Pat86 = Telbetor.Devices.Products.Major.PAT.PAT86.PAT86.PAT86;

namespace Telbetor.Tests.PAT
{
    /// <summary>
    /// The rules the PAT-86 jobs rest on: DeciPat values, measure flags, status flags and the
    /// answers that end an exchange or a measurement in an error.
    /// </summary>
    public class Pat86RuleTests
    {
        /// <summary>
        /// Each row gives a six-byte DeciPat frame in hex with its value and text; the text carries
        /// limit marks as well as prefix and unit, so 1e6 shows as &gt;1.0 MΩ.
        /// </summary>
        [Theory]
        [InlineData("E2 04 00 00 32 0F", 0.125, "125.0 mΩ")]
        [InlineData("FE FF FF FF 23 00", -2.0, "-2 A")]
        [InlineData("0A 00 00 00 35 8F", 1e6, ">1.0 MΩ")]
        [InlineData("0A 00 00 00 13 42", 1000.0, "<1000 V")]
        [InlineData("00 00 00 00 00 00", double.NaN, "")]
        public void DeciPatDecodesMantissaUnitPrefixPowerAndLimitBits(string frame, double value, string text)
        {
            var deciPat = new DeciPat(frame.Split(' ').Select(x => Convert.ToByte(x, 16)).ToArray());

            Assert.Equal(value, deciPat.Value, 9);
            Assert.Equal(text, deciPat.TextValue);
        }

        [Fact]
        public void DeciPatEncodesAValueInItsPrefixAndPower()
        {
            // Encoding keeps the prefix and power it is given: 0.0125 A in milli with power -1 is
            // 125 × 10^-1 mA, so the mantissa 125 fills the first four bytes little-endian.
            Assert.Equal(new byte[] { 125, 0, 0, 0, 0x22, 0x0F }, new DeciPat(0.0125, DeciPatPrefix.mili, DeciPatUnit.Ampere, -1).Frame);
        }

        [Theory]
        [InlineData(0x01000100u, MeasureType.Rpe, "Rpe 200mA;Probe;")]
        [InlineData(0x01000100u, MeasureType.Riso, "Riso 100V;LN-Pe;")]
        [InlineData(0x00290400u, MeasureType.Riso, "Riso 500V;L1-;Pe;")]
        [InlineData(0x00030000u, MeasureType.Riso, "Riso L3-;")]
        [InlineData(0x00000000u, MeasureType.Rpe, "Rpe ")]
        public void MeasureFlagsAreReadByTheMeasureTypeAndUnderTheirMasks(uint flags, MeasureType type, string text)
        {
            // The word 0x01000100 reads as 200 mA and probe for Rpe but as 100 V and LN-Pe for
            // Riso, so flag bits are only read together with the measure type; a zero word still
            // yields the type name.
            Assert.Equal(text, MeasureFlagsType.MeasureTypeText(flags, type));
        }

        [Fact]
        public void ZeroValueFlagMatchesAnyWordAndAMaskedFlagOnlyItsCode()
        {
            // ZeroValueFlag matches any word, even all ones; the masked RisoPairL1Space does not
            // match 0x30000, the word the text test reads as L3-; and two Rpe flags ORed give the
            // same 0x01000100 as the text row.
            Assert.True(Flag<MeasureFlag>.ZeroValueFlag.Is(0xFFFF_FFFFul));
            Assert.False(MeasureFlagsType.RisoPairL1Space.Is(0x30000));
            Assert.Equal(0x01000100ul, (ulong)(MeasureFlagsType.Rpe200mA | MeasureFlagsType.RpeProbe));
        }

        [Fact]
        public void FramesAndFirmwareCarryTheCrc16OfTheProtocol()
        {
            // The get-test-parameter frame for test 2 is 'T', 6, 0, 2 followed by two CRC bytes;
            // for the check string 123456789 this CRC16 gives 0x31C3.
            Assert.Equal(new byte[] { (byte)'T', 6, 0, 2, 0x28, 0x2D }, new PAT86FrameBuilder().CreateGetTestParameterFrame(2));
            Assert.Equal(0x31C3, UpgradeHelper.CalculateCRC(System.Text.Encoding.ASCII.GetBytes("123456789"), 9));
        }

        [Theory]
        [InlineData(5, 0x50)]
        [InlineData(2, 0x20)]
        [InlineData(0, 0x00)]
        public void LeakDelayTakesThreeFlagBitsAndReplacesTheLastOne(int delay, uint bits)
        {
            var test = new TestParameters();
            // Setting 7 first fills all three delay bits, 0x70; the second call must clear them,
            // so 5 leaves 0x50, not 0x70, and 0 leaves no bit set.
            test.SetIleakDelay(7);
            test.SetIleakDelay(delay);

            Assert.Equal(bits, test.FlagsType);
            Assert.Equal(delay, test.ILeakDelay);
        }

        [Theory]
        [InlineData(Status.FrameLengthV1, 0x2008, true, false, 0)]
        [InlineData(Status.FrameLengthV1, 0x5000, false, false, 3)]
        [InlineData(Status.FrameLengthV2, 0x2008, true, true, 0)]
        [InlineData(Status.FrameLengthV3, 0x0000, false, false, 0x0102)]
        public void StatusFlagsAndCounterFollowTheProtocolVersion(int length, int flags, bool ready, bool hot, int counter)
        {
            // Only the flag word at bytes 8 and 9 is set, little-endian, plus bytes 10 and 11 as
            // counter 0x0102 in V3. The same 0x2008 gives Ready in V1 and V2 but thermal
            // protection only in V2, and in V1, with every other byte zero, the counter 3 of the
            // 0x5000 row can come only from the flag word.
            var frame = new byte[length];
            frame[8] = (byte)flags;
            frame[9] = (byte)(flags >> 8);
            frame[10] = length == Status.FrameLengthV3 ? (byte)2 : frame[10];
            frame[11] = length == Status.FrameLengthV3 ? (byte)1 : frame[11];

            var status = new Status(frame);

            Assert.Equal((ready, hot, counter), (status.Ready, status.ThermalProtection, status.MeasureCounter));
        }

        [Theory]
        [InlineData("PAT-95", true, true)]
        [InlineData("MPI-530", true, false)]
        [InlineData("PAT-86", false, false)]
        public void TheControllerTestAcceptsOnlyAnAnsweringMeterOfTheFamily(string model, bool answering, bool accepted)
        {
            // The bench's second argument switches answering off; the test accepts the answering
            // PAT-95 and rejects both the answering MPI-530 and a silent PAT-86.
            using (var line = new Bench<Pat86Meter>(new Pat86Meter(model), answering))
            {
                var pat = line.JoinChosen(new Pat86(), open: false);
                Assert.Equal(accepted, pat.TestClosedController().TestResult);
            }
        }

        [Theory]
        [InlineData("refused", typeof(CommandRefusedException))]
        [InlineData("noise", typeof(AnswerIncorrectException))]
        [InlineData("silent", typeof(NoResponseException))]
        public void AnErrorAnswerEndsTheExchange(string fault, Type expected)
        {
            using (var line = new Bench<Pat86Meter>(new Pat86Meter(), fault != "silent"))
            {
                var pat = line.JoinChosen(new Pat86());
                line.Meter.Noise = fault == "noise";

                var error = Record.Exception(() =>
                {
                    pat.UpgradeEraseMemoryEnterCalibrationMode();
                    pat.UpgradeSendCrcAndComplete(0x1234);
                });

                Assert.IsType(expected, error);
            }
        }

        [Theory]
        [InlineData("udet", typeof(VoltageOnConnectorsException), "")]
        [InlineData("nomains", typeof(NoMainsException), "")]
        [InlineData("crc", typeof(Exception), "0040 Crc;")]
        public void AMeasurementEndsInTheErrorTheStatusReports(string fault, Type expected, string message)
        {
            using (var line = new Bench<Pat86Meter>(new Pat86Meter()))
            {
                var pat = line.JoinChosen(new Pat86());
                line.Meter.VoltageOnConnectors = fault == "udet";
                line.Meter.MainsMissing = fault == "nomains";
                // XOR with 1 flips one bit of the first memory byte in the crc row only, so its
                // CRC no longer matches and the status reports 0040 Crc; in the other rows XOR
                // with 0 leaves memory as it was.
                line.Meter.Memory[0] ^= (byte)(fault == "crc" ? 1 : 0);
                pat.Realizer.ReloadConfiguratioMeasurment();

                // The Rpe run ends in the error the status reports; IsType is exact, so the CRC
                // row must throw Exception itself, with the CRC text in its message.
                var error = Record.Exception(() => pat.Rpe(new RpeMeasureInput(RpeCurrent.I200mA, 5, 0.3, 0, 0, MeasureMethod.ProbeToSocket)));

                Assert.IsType(expected, error);
                Assert.Contains(message, error.Message);
            }
        }
    }
}
