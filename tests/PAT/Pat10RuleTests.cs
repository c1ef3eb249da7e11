using Telbetor.Devices.Products.Communication.Eeprom.Families.PAT.PAT10.Containers.MeasureMemoryContainers;
using Telbetor.Devices.Products.Communication.Eeprom.Families.PAT.PAT10.Enums;
using Xunit;

namespace Telbetor.Tests.PAT
{
    /// <summary>
    /// The rules the PAT-10 memory records rest on.
    /// </summary>
    public class Pat10RuleTests
    {
        // A 10 mA PRCD trip at x5 (flag bit 3) past its 40 ms cut-off: 60 ms, little-endian.
        [Fact]
        public void PrcdTripTimePastTheX5CutOffShowsTheCutOff()
        {
            var slot = new byte[20];
            slot[0] = (byte)MemoryMeasureType.PRcd10mA;
            slot[1] = 0x08;
            slot[2] = 60;

            Assert.Equal("10mA x5 0st > 40 ms", new PRcdMeasureType(slot).PRcdTimeResultText);
        }
    }
}
