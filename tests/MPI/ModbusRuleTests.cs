using Stubs.Devices.MPI;
using Telbetor.Devices.Communication.Exceptions;
using Telbetor.Devices.Products.Communication.ModBUS.Families.MPI530;
using Telbetor.Devices.Products.Major.MPI.MPI530;
using Xunit;

namespace Telbetor.Tests.MPI
{
    /// <summary> Modbus RTU functions, CRC and exception answers, as the MPI-530 uses them. </summary>
    [Collection("MPI")]
    public class ModbusRuleTests
    {
        /// <summary>
        /// The name is read with function 3 from register 111 (8 registers) of slave 254, the
        /// frame ending in the Modbus CRC low byte first; function 16 pads an odd byte count.
        /// </summary>
        [Fact]
        public void RequestsAreStandardRtuFrames()
        {
            var standIn = new ModbusMeter(254, "MPI-530 1.05.012", 0);
            using (var line = new Bench<ModbusMeter>(standIn))
            {
                var meter = line.JoinApplied(new MPI530());

                Assert.StartsWith("MPI-530", meter.ObtainDeviceName());
                meter.WriteRegisters(MPI530Registers.SerialNumber, new byte[] { 0x41, 0x42, 0x43 });

                var requests = line.Requests(2);
                Assert.Equal(new byte[] { 0xFE, 0x03, 0x00, 0x6F, 0x00, 0x08, 0x60, 0x1E }, requests[0]);
                Assert.Equal(new byte[] { 0xFE, 0x10, 0x00, 0x0C, 0x00, 0x02, 0x04, 0x41, 0x42, 0x43, 0x00 }, requests[1].Take(11));
                Assert.Equal(new[] { 0x4142, 0x4300 }, new int[] { standIn[12], standIn[13] });
            }
        }

        /// <summary> An exception answer (function | 0x80) is a refusal, not asked for again. </summary>
        [Fact]
        public void AnExceptionAnswerIsARefusal()
        {
            var standIn = new ModbusMeter(254, "MPI-530 1.05.012", 0);
            using (var line = new Bench<ModbusMeter>(standIn))
            {
                var meter = line.JoinApplied(new MPI530());

                Assert.Throws<CommandRefusedException>(() => meter.ReadRegisters((MPI530Registers)8190, 4));
                Assert.Single(line.Requests(1));
            }
        }

        /// <summary> An answer with a broken CRC is asked for again, three times in all. </summary>
        [Theory]
        [InlineData(2, true)]
        [InlineData(3, false)]
        public void AnAnswerWithABrokenCrcIsAskedForAgain(int brokenAnswers, bool passes)
        {
            var standIn = new ModbusMeter(254, "MPI-530 1.05.012", 0);
            using (var line = new Bench<ModbusMeter>(standIn))
            {
                var meter = line.JoinApplied(new MPI530());
                standIn.CorruptAnswers = brokenAnswers;

                if (passes)
                {
                    Assert.StartsWith("MPI-530", meter.ObtainDeviceName());
                }
                else
                {
                    Assert.Throws<AnswerIncorrectException>(() => meter.ObtainDeviceName());
                }
                Assert.Equal(3, line.Requests(3).Count);
            }
        }
    }
}
