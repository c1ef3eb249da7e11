using Stubs.Devices.MPI;
using Telbetor.Devices.Communication.Exceptions;
using Telbetor.Devices.Products.Major.MPI.MPI502.MPI502;
using Xunit;

namespace Telbetor.Tests.MPI
{
    /// <summary> Eeprom framing of the MPI-502 and its error answers. </summary>
    [Collection("MPI")]
    public class EepromRuleTests
    {
        /// <summary>
        /// A request is the command letter, its arguments and CRC-16/XMODEM low byte first; an
        /// answer with a broken CRC is asked for again, three times in all.
        /// </summary>
        [Theory]
        [InlineData(0, true)]
        [InlineData(2, true)]
        [InlineData(3, false)]
        public void AnAnswerWithABrokenCrcIsAskedForAgain(int brokenAnswers, bool passes)
        {
            var standIn = new Mpi502Meter("MPI-502 1.05.012") { CorruptAnswers = brokenAnswers };
            using (var line = new Bench<Mpi502Meter>(standIn))
            {
                var meter = line.JoinApplied(new MPI502());

                if (passes)
                {
                    Assert.StartsWith("MPI-502", meter.ObtainDeviceName());
                }
                else
                {
                    Assert.Throws<AnswerIncorrectException>(() => meter.ObtainDeviceName());
                }
                var requests = line.Requests(Math.Min(brokenAnswers + 1, 3));
                Assert.Equal(new byte[] { 0x56, 0x33, 0x3A }, requests[0]);
                Assert.Equal(Math.Min(brokenAnswers + 1, 3), requests.Count);
            }
        }
    }
}
