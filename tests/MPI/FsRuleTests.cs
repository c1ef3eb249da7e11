using System.Text;
using Stubs.Devices.MPI;
using Telbetor.Devices.Communication.Exceptions;
using Telbetor.Devices.Products.Major.MPI.MPI520;
using Xunit;

namespace Telbetor.Tests.MPI
{
    /// <summary> FS framing and the error answers of an FS meter. </summary>
    [Collection("MPI")]
    public class FsRuleTests
    {
        /// <summary>
        /// A request is length (letters and payload), letters, payload, CRC-16/XMODEM low byte
        /// first; a file goes as 'S' with its path, then chunks of at most 132 bytes numbered from
        /// 0, then 'A'.
        /// </summary>
        [Fact]
        public void RequestsAreFramedAndAFileGoesInNumberedChunks()
        {
            var standIn = new FsMeter("MPI-520 1.05.012", 0x86);
            using (var line = new Bench<FsMeter>(standIn))
            {
                var meter = line.JoinApplied(new MPI520());
                var serial = new string('7', 299) + "8";

                meter.ObtainDeviceName();
                meter.SetSerialNumber(serial);

                var requests = line.Requests(6);
                Assert.Equal(new byte[] { 0x01, 0x56, 0x02, 0x09 }, requests[0]);
                var writes = requests.Skip(1).Select(r => Encoding.ASCII.GetString(r, 3, 1) + r[4] + ":" + (r[5] | r[6] << 8)).ToArray();
                Assert.Equal(new[] { "S13:0", "T132:0", "T132:1", "T36:2", "A0:0" }, writes);
                Assert.Equal(serial, Encoding.ASCII.GetString(standIn.Files["SYSTEM/SERIAL"]));
            }
        }

        /// <summary> An answer with a broken CRC is asked for again, three times in all. </summary>
        [Theory]
        [InlineData(2, true)]
        [InlineData(3, false)]
        public void AnAnswerWithABrokenCrcIsAskedForAgain(int brokenAnswers, bool passes)
        {
            var standIn = new FsMeter("MPI-520 1.05.012", 0x86) { Knob = 0x53 };
            using (var line = new Bench<FsMeter>(standIn))
            {
                var meter = line.JoinApplied(new MPI520());
                standIn.CorruptAnswers = brokenAnswers;

                if (passes)
                {
                    Assert.Equal(0x53, (int)meter.GetKnobPosition().Position);
                }
                else
                {
                    Assert.Throws<AnswerIncorrectException>(() => meter.GetKnobPosition());
                }
                Assert.Equal(3, line.Requests(3).Count);
            }
        }

        /// <summary>
        /// A slot the meter does not have: it answers another index when read and NAK when written;
        /// reading all slots reports that one and reads the others.
        /// </summary>
        [Fact]
        public void ASlotTheMeterLacksIsReportedAndTheOthersAreRead()
        {
            var standIn = new FsMeter("MPI-520 1.05.012", 0x85);
            using (var line = new Bench<FsMeter>(standIn))
            {
                var meter = line.JoinApplied(new MPI520());
                ushort index = 0x85;

                Assert.Throws<AnswerIncorrectException>(() => meter.LoadCoeffcients(ref index, out _));
                Assert.Throws<AnswerIncorrectException>(() => meter.SaveCoeffcients(0x85, 1f));
                var all = meter.LoadAllCoefficients();

                Assert.StartsWith("133: ", Assert.Single(all.ReportErrors));
                Assert.Equal(0x85, all.Coefficients.Count);
            }
        }
    }
}
